/*
 * Writes single lines to a log file, appending by default and using INFO.LOG relative to the
 * current directory when no name is given; a file already over LogFileMaxLength bytes is deleted
 * first so the log stays near 10 MB.
 */
using System.IO;

namespace MimeDor
{
	public  class FileOperate
	{
		internal const int LogFileMaxLength = 10000000;

		// 带.extension的文件名
		public static void WriteFileLine(string fileName,string sMessage)
		{
			WriteFileLine(fileName,sMessage,true);
		}
		public static void WriteFileLine(string fileName,string sMessage,bool bAppend)
		{
            // A null or empty name writes nothing.
            if (fileName == "" || fileName == null)
            {
                return;
            }
            //
            // 日志文件保持在10M以下
            //
            try
            {
                // Every I/O error in this block is swallowed, so a failed write returns silently;
                // an oversized file is removed first, so the new line starts a fresh file even in
                // append mode.
                FileInfo f1 = new FileInfo(fileName);
                if (File.Exists(fileName))
                {
                    if (f1.Length > LogFileMaxLength)
                    {
                        File.Delete(fileName);
                    }
                }
                //
                // 写文件
                //
                using (StreamWriter sw = new StreamWriter(fileName, bAppend))
                {
                    sw.WriteLine(sMessage);
                
                    sw.Close();
                }
            }
            catch
            {
            }
		}
		/// <summary>
		/// 以info.log文件写日志
		/// </summary>
		/// <param name="sMessage"></param>
		public static void WriteFileLine(string sMessage)
		{
			string fileName = "INFO.LOG";
			WriteFileLine(fileName,sMessage);
		}
    }
}
