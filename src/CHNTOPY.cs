using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Specialized;

namespace MimeDor
{
	/// <summary>
	/// Maps a single character to its pinyin string. The map is loaded once from the embedded
	/// resource "MimeDor.CHN.DAT" and is read-only afterwards.
	/// </summary>
	public class CHNTOPY
	{
		private static NameValueCollection hzArray;

		private CHNTOPY() {} // It is a static class, it cannot be creat by new

		static CHNTOPY()
		{
			hzArray = new NameValueCollection();
			// The name must match the embedded resource exactly. If it does not, stream is null
			// and the type initializer throws, so every member of this class fails.
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MimeDor.CHN.DAT");
			byte[] buffer =new byte[stream.Length];
			stream.Read(buffer,0,(int)stream.Length);
			stream.Close();
			string data = System.Text.Encoding.UTF8.GetString(buffer);
			// Each record is two comma-terminated fields, and i moves past both commas. For
			// example, "X,abc,Y,de," yields X→abc and Y→de.
			for(int i=0;i<data.Length;)
			{
				// format is "XXX,YYYY,", XXX is the chararct, YYYY is it's PY string
				int k = data.IndexOf(",",i);
				// A trailing fragment with no closing comma is dropped.
				if(k < 0)
					return; // must be end of group

				// Only the key is trimmed, so line breaks between records are ignored. Spaces
				// inside the pinyin field are kept.
				string hz = data.Substring(i,k-i).Trim();
				i = k+1;
				k = data.IndexOf(",",i);
				if(k < 0)
					return; // must be end of group

				string py = data.Substring(i,k-i);
				i = k+1;
				// Empty fields are skipped. A repeated key keeps every value, and Get returns them
				// comma-joined, so py[0] is still the first value's first letter.
				if(hz.Length > 0 && py.Length > 0)
					hzArray.Add(hz,py);
			}
		}


		/// <summary>
		/// 返回单个汉字的拼音首字母（大写字母）
		/// </summary>
		/// <param name="hz">待转换的字符</param>
		/// <returns>单个汉字的拼音首字母，无法转换则返回'\0'</returns>
		public static char GetPYHead(char hz)
		{
			// The lookup key is one UTF-16 unit, so a character stored as a surrogate pair never
			// matches.
			string py = hzArray.Get(hz.ToString());

			if(py!=null && py.Length>0)
			{
				return py[0];
			}
			return '\0';
		}

		/// <summary>
		/// 将一个完整的汉字串转换成由各个汉字的首拼音连成的字符串。
		/// </summary>
		/// <param name="hzString">要转换的原始字符串</param>
		/// <param name="isContainNoSeeChar">如果原始字符串中含有不可读字符是否将该不可读字符连接到最后生成的字符串中</param>
		/// <returns>原汉字串的对应的拼音首字母串，如果isContainNoSeeChar为false则可能返回空字符串</returns>
		public static string GetPYHead(string hzString,bool isContainNoSeeChar)
		{
			// Each input unit adds at most one char, so the capacity is never exceeded. Unmatched
			// units are dropped unless isContainNoSeeChar is true.
			StringBuilder pyHeads = new StringBuilder(hzString.Length);
			for(int i=0;i<hzString.Length;i++)
			{
				string s = hzString.Substring(i,1);
				string py = hzArray.Get(s);
				if(py!=null && py.Length>0)
					pyHeads.Append(py[0]);
				else if(isContainNoSeeChar)
					pyHeads.Append(s);
			}
			return pyHeads.ToString();
		}

		/// <summary>
		/// 返回一个汉字的拼音字符串（无拼音则返回空串）
		/// </summary>
		/// <param name="hz">汉字</param>
		/// <returns>该汉字的拼音字符串（无拼音则返回空串）</returns>
		public static string GetPY(char hz)
		{
			string py = hzArray.Get(hz.ToString());
			if(py == null)
				py = "";
			return py;
		}

		/// <summary>
		/// 返回一个字符串的汉字拼音组成的字符串
		/// </summary>
		/// <param name="hzString">一个字符串</param>
		/// <param name="separator">拼音之间的分隔字符串</param>
		/// <returns>返回一个字符串的汉字拼音组成的字符串</returns>
		public static string GetPY(string hzString,string separator)
		{
			StringBuilder py = new StringBuilder();
			// Unmatched units still get a separator. "中a" with "-" gives the pinyin of 中, then
			// "-", then nothing. Empty input gives "".
			for(int i=0;i<hzString.Length;i++)
			{
				string s = hzString.Substring(i,1);
				string p = hzArray.Get(s);
				if(p == null)
					p = "";
				py.Append( p );
				if(i == hzString.Length-1) {} // it is last length, not need Add Separator
				else py.Append(separator);
			}
			return py.ToString();
		}

		/// <summary>
		/// 返回一个字符串的汉字拼音组成的字符串
		/// </summary>
		/// <param name="hzString">一个字符串</param>
		/// <returns>返回一个字符串的汉字拼音组成的字符串</returns>
		public static string GetPY(string hzString)
		{
			return GetPY(hzString,System.String.Empty); // 默认设置为没有分隔符
		}
	}
}
