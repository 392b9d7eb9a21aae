/*
 * Lists the direct contents of one folder as ArrayLists of FileDirInfo records, with one method
 * for files and one for subfolders, and neither goes into deeper levels. Both return an empty list
 * when the folder does not exist. Both store the given dirPath unchanged in each record, so
 * PathAndFileName later joins it with the entry name.
 */
using System.Web;
using System.IO;
using System.Collections;//使用ArrayList 

namespace MimeDor
{
    public class FileAndDirClass
    {

        //返回目录下的文件名和大小
        public static ArrayList GetAllFileList(string dirPath)
        {
            ArrayList pArrayList = new ArrayList();
            if (Directory.Exists(dirPath))
            {
                DirectoryInfo pDirPathInfo = new DirectoryInfo(dirPath);    //创建一个文件夹操作类
                FileInfo[] pFiles = pDirPathInfo.GetFiles();              //根据选定的目录获取到文件
                foreach (FileInfo fileTemp in pFiles)//返回文件 
                {
                    // Size is whole kilobytes by integer division, so 1500 bytes gives 1 and 1023
                    // bytes gives 0.
                    pArrayList.Add(new FileDirInfo(fileTemp.Name, (int)(fileTemp.Length / 1024), 1, fileTemp.LastWriteTime, fileTemp.Extension, dirPath));
                }
            }
            return pArrayList;
        }
        public static ArrayList GetAllDirList(string dirPath)
        {
            ArrayList pArrayList = new ArrayList();
            if (Directory.Exists(dirPath))
            {
                DirectoryInfo pDirPathInfo = new DirectoryInfo(dirPath);    //创建一个文件夹操作类
                DirectoryInfo[] pDirInfos = pDirPathInfo.GetDirectories();//获取当前目录加载子目录
                // Only subfolders are listed.
                foreach (DirectoryInfo fileTemp in pDirInfos)//返回子目录
                {
                    // Folders carry size 0, an empty extension and type 0; files have type 1.
                    pArrayList.Add(new FileDirInfo(fileTemp.Name, 0, 0, fileTemp.LastWriteTime, "", dirPath));
                }
            }
            return pArrayList;

        }
    }
}
