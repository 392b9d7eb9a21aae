/*
 * Appends exception reports to numbered text files in the application folder, named error0.txt,
 * error1.txt and so on, through a static and an instance entry point that both reach the
 * synchronized SaveException. GetFileName picks the file from the static counter iFileNum, and
 * SaveException moves that counter on once the current file passes 5,000,000 bytes.
 */
using System;
using System.IO;

namespace MimeDor
{
	public class Error_trap : MarshalByRefObject ,IDisposable
	{
		public void Dispose()
		{
			GC.Collect();
		}
		public Error_trap()
		{
		}
        private static string sFtpAddress = "";
		private static string fileName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase+"error";//程序所在路径
        private static int iFileNum = 0;

		/// <summary>
		/// 静态错误信息收集函数
		/// </summary>
		/// <param name="e"></param>
		/// <param name="ipInfo"></param>
		public static void ST_HandleException(Exception e,string ipInfo)
		{
			SaveException(e,ipInfo);
		}

		/// <summary>
		/// While iFileNum is 0 it scans for the first missing errorN.txt and uses the one before
		/// it, so with error0 to error2 present it picks 2; once nonzero the counter is used
		/// without checking the disk.
		/// </summary>
		private static string GetFileName()
		{
			int filenum = 0;
			string fn = fileName + filenum.ToString() + ".txt";
			if (iFileNum ==0)
			{
				while (File.Exists(fn))
				{
					filenum++;
					fn = fileName + filenum.ToString() + ".txt";
				}
				if (filenum == 0)
					iFileNum = 0;
				else
					iFileNum = filenum - 1;
			}
			return (fileName + iFileNum.ToString() + ".txt");
		}

		/// <summary>
		/// 实例错误信息收集函数
		/// </summary>
		/// <param name="e"></param>
		/// <param name="ipInfo"></param>
		public void HandleException(Exception e,string ipInfo)
		{
			SaveException(e,ipInfo);
		}
		private static string ftpAddress
		{
			get {return sFtpAddress ;}
			set{sFtpAddress = value ;}
		}
		/// <summary>
		/// Synchronized locks on the type, so concurrent callers write one report at a time and the
		/// counter update stays in step.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] // 多线程同时记录时逐个写入
		private static void SaveException(Exception e,string ipInfo)
		{
			StreamWriter fileWriter = null;
			try
			{
				if (!File.Exists(GetFileName()))
				{
					fileWriter = File.CreateText(GetFileName());
				}
				else
				{
					fileWriter = File.AppendText(GetFileName());
				}
				fileWriter.WriteLine("    *****************************   ");
				fileWriter.WriteLine(DateTime.Now + ":     " + e.Message+"      地址："+ipInfo);
				fileWriter.WriteLine(e.StackTrace);
				fileWriter.WriteLine("    -----------------------------   ");
			}
			finally
			{
				if (fileWriter != null)
					fileWriter.Close();
			    // The size check runs after closing, so the report that crosses the limit stays in
			    // the old file and the next one starts a new file.
			    if(new FileInfo(GetFileName()).Length > 5000000)
				    iFileNum ++ ;
			}
		}
		private static bool GetFtp(string ftpAddress)
		{
		    	return true;
		}
	}
}
