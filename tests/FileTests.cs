/*
 * Tests for error logging, line-by-line file writing and directory listing. The file-writing and
 * listing tests each work in their own fresh temp folder from NewTempDir. The error log and the
 * INFO.LOG default go to fixed places and are found by their content.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading.Tasks;
using MimeDor;
using Xunit;

namespace MimeDor.Tests
{
	public class FileTests
	{
		/// <summary>
		/// A GUID in "N" form gives each call a new folder name, so tests never see each other's
		/// files.
		/// </summary>
		private static string NewTempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void ErrorTrap_AppendsMessageAndAddress()
		{
			Error_trap.ST_HandleException(new Exception("静态错误"), "10.0.0.1");
			new Error_trap().HandleException(new Exception("实例错误"), "10.0.0.2");
			// 多个线程同时记录错误不应抛出异常
			Task[] tasks = new Task[4];
			for (int t = 0; t < tasks.Length; t++)
				tasks[t] = Task.Factory.StartNew(() => { for (int i = 0; i < 100; i++) Error_trap.ST_HandleException(new Exception("并发错误"), "10.0.0.3"); }, TaskCreationOptions.LongRunning);
			// WaitAll rethrows any exception from a task, so a failing concurrent write fails the
			// test here.
			Task.WaitAll(tasks);
			// 程序所在路径 + "error"：测试宿主的 ApplicationBase 末尾可能没有路径分隔符
			string prefix = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "error";
			string text = "";
			// Every matching error*.txt file is read and joined, so the check does not depend on
			// which file an entry went to.
			foreach (string f in Directory.GetFiles(Path.GetDirectoryName(prefix), Path.GetFileName(prefix) + "*.txt"))
				text += File.ReadAllText(f);
			Assert.Contains("静态错误      地址：10.0.0.1", text);
			Assert.Contains("实例错误      地址：10.0.0.2", text);
		}

		[Fact]
		public void WriteFileLine_AppendsOrOverwrites()
		{
			string file = Path.Combine(NewTempDir(), "a.log");
			FileOperate.WriteFileLine(file, "一");
			FileOperate.WriteFileLine(file, "二");
			// The default call appends a line. Carriage returns are stripped so the check holds
			// with either line ending.
			Assert.Equal("一\n二\n", File.ReadAllText(file).Replace("\r", ""));
			FileOperate.WriteFileLine(file, "三", false);
			Assert.Equal("三\n", File.ReadAllText(file).Replace("\r", ""));
			FileOperate.WriteFileLine("", "空");
			string mark = Guid.NewGuid().ToString();
			// The one-argument overload writes to INFO.LOG in the current directory. A fresh GUID
			// tells this test's line apart from older content.
			FileOperate.WriteFileLine(mark);
			Assert.EndsWith(mark + Environment.NewLine, File.ReadAllText("INFO.LOG"));
		}

		[Fact]
		public void FileAndDir_ListsFilesAndFoldersApart()
		{
			string dir = NewTempDir();
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			File.WriteAllBytes(Path.Combine(dir, "a.txt"), new byte[2048]);

			ArrayList files = FileAndDirClass.GetAllFileList(dir);
			Assert.Single(files);
			FileDirInfo file = (FileDirInfo)files[0];
			Assert.Equal("a.txt", file.Name);
			// Length is expected in kilobytes: 2048 bytes / 1024 = 2.
			Assert.Equal(2, file.Length);
			Assert.Equal(1, file.Type);
			Assert.Equal(".txt", file.Extension);
			Assert.Equal(dir + "\\a.txt", file.PathAndFileName);

			ArrayList dirs = FileAndDirClass.GetAllDirList(dir);
			Assert.Single(dirs);
			Assert.Equal("sub", ((FileDirInfo)dirs[0]).Name);
			// Type 1 marks a file and 0 a folder.
			Assert.Equal(0, ((FileDirInfo)dirs[0]).Type);

			// A missing directory is expected to give an empty list, not an exception.
			Assert.Empty(FileAndDirClass.GetAllFileList(Path.Combine(dir, "none")));
			Assert.Empty(FileAndDirClass.GetAllDirList(Path.Combine(dir, "none")));
		}
	}
}
