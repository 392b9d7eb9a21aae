/*
 * Holds one file or folder entry: its name, size in kilobytes, type code, last write time,
 * extension and the folder path it was listed from. Fields are set only in the constructors and
 * exposed through read-only getters, so an instance does not change after it is built.
 * PathAndFileName derives the full name from the stored path and name.
 */
using System;

namespace MimeDor
{
    /// <summary>
    /// 文件列表信息类
    /// </summary>

    public class FileDirInfo
    {
        /// <summary>
        /// 文件名
        /// </summary>
        private string _name;

        /// <summary>
        /// 文件大小（KB）
        /// </summary>
        private int _length;

        /// <summary>
        /// 修改日期
        /// </summary>
        private DateTime _modifyDate;

        /// <summary>
        /// 文件 or 文件夹
        /// </summary>
        private int _type;

        /// <summary>
        /// 文件后缀
        /// </summary>
        private string _extension;

        /// <summary>
        /// 相对路径
        /// </summary>
        private string _pathName;

        public FileDirInfo(string name, int length, int type, DateTime modifyDate, string extension, string pathName)
        {
            _name = name;
            // Length is taken as already converted to kilobytes; nothing in this class converts
            // bytes.
            _length = length;
            _type = type;
            _modifyDate = modifyDate;
            _extension = extension;
            _pathName = pathName;
        }
        /// <summary>
        /// 默认文件属性
        /// </summary>
        /// <param name="name"></param>
        public FileDirInfo(string name)
        {
            // Type 0 here is the same code used for folders, and _pathName and _modifyDate are
            // left at null and DateTime.MinValue.
            _name = name;
            _length = 0;
            _type = 0;
            _extension = "";
        }

        //获取文件名
        public string Name
        {
            get
            {
                return _name;
            }
        }
        //获取文件大小
        public int Length
        {
            get
            {
                return _length;
            }
        }
        //获取文件的修改日期
        public DateTime ModifyDate
        {
            get
            {
                return _modifyDate;
            }
        }
        //文件类型
        public int Type
        {
            get
            {
                return _type;
            }
        }
        //获取后缀名
        public string Extension
        {
            get
            {
                return _extension;
            }
        }
        //获取路径
        public string PathName
        {
            get
            {
                return _pathName;
            }

        }
        //获取物理路径文件名
        public string PathAndFileName
        {
            get
            {
                // A null _pathName concatenates as empty, so the name-only constructor with
                // "a.txt" gives "\a.txt", while path "C:\data" with name "a.txt" gives
                // "C:\data\a.txt".
                return _pathName + "\\" + _name;
                
            }
        }
    }
}
