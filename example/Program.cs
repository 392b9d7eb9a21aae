/*
 * Demo that prints the first command-line argument's pinyin, pinyin initials, MD5 and SHA1
 * digests, then encrypts it and decrypts the result back.
 */
using System;
using MimeDor;

namespace Example
{
	public class Program
	{
		// 打印一段文本的拼音、拼音首字母、MD5、SHA1 和加密/解密结果
		public static void Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("用法: dotnet run --project example -- <文本>");
				return;
			}
			string text = args[0];
			CryptManage crypt = new CryptManage();
			// The ciphertext is kept so that the same string is both printed and fed back to
			// Decrypto.
			string encrypted = crypt.Encrypto(text);
			Console.WriteLine("拼音: " + CHNTOPY.GetPY(text," "));
			Console.WriteLine("首字母: " + CHNTOPY.GetPYHead(text,true));
			Console.WriteLine("MD5: " + crypt.MD5(text));
			Console.WriteLine("SHA1: " + crypt.SHA1(text));
			Console.WriteLine("加密: " + encrypted);
			Console.WriteLine("解密: " + crypt.Decrypto(encrypted));
		}
	}
}
