/*
 * Holds three separate tools: a reader for a length-checked, byte-scrambled sign file that unpacks
 * comma-separated fields into a private record, wrappers over the web forms password hash helper
 * for SHA1 and MD5, and a Rijndael encrypt and decrypt pair with Base64 text on the outside. The
 * sign-file path runs UnSignFile, then Decrypt over the whole buffer, then an index table that
 * picks the message bytes, then GetSplitSubsFromString. Encrypto and Decrypto share one algorithm
 * object per instance and reset its Key and IV from GetLegalKey and GetLegalIV on every call, so
 * their outputs match only while the Key field and the IV text stay the same.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Globalization;

namespace MimeDor
{
	public class CryptManage
	{
		private SymmetricAlgorithm mobjCryptoService = new RijndaelManaged();
		private const ushort C1 = 1975 ;
		private const ushort C2 = 2221 ;
		/// <summary>
		/// NSIZE is the count of leading bytes before the two-byte length header; NMSG bounds the
		/// index table after it, so at most NMSG/2 message bytes can be listed.
		/// </summary>
		private const int NSIZE = 10000;
		private const int NMSG = 2000 ;
        private const ushort EncryptKey = 7512;

		/// <summary>
		/// Filled in field order from the split sign text; StartTime and EndTime fall back to
		/// MinValue and MaxValue when their text is blank.
		/// </summary>
		private class SignStruct
		{
			public string SignName;
			public string AwardTo;
			public string AwardFrom;
			public string SignUserID;
			public string SignUserPassword;
			public DateTime StartTime;
			public DateTime EndTime;

			public SignStruct()
			{
			}
		}

		/// <summary>
		/// Rolling XOR: each output byte is the input byte XORed with the high byte of key, and key
		/// then advances from the encrypted input byte, so every byte depends on all input before
		/// it. With key 0x1234 the first byte is XORed with 0x12; the ushort cast wraps the update
		/// modulo 65536.
		/// </summary>
		private static byte[] Decrypt(byte[] bsEncrypted, ushort key) 
		{
			byte[]	bsDecrypted = new byte[bsEncrypted.Length];

			for (int i=0; i<bsEncrypted.Length; i++)
			{
				bsDecrypted[i] = (byte)(bsEncrypted[i]^(key>>8)); 
				key =  (ushort)((bsEncrypted[i] + key)*C1 + C2) ;
			}

			return bsDecrypted;
		}

		private static SignStruct UnSignFile(string fileName)
		{
			FileStream	fs = File.OpenRead (fileName) ;

			// Only files from NSIZE to NSIZE+2+NMSG bytes long pass; anything else is closed and
			// rejected before reading.
			if (fs.Length>NSIZE+2+NMSG || fs.Length<NSIZE)
			{
				fs.Close () ;
				throw new Exception("[ConnectionStringManager:UnSignFile()]签名文件长度错误！");
			}
			//
			SignStruct	tmpStruct = new SignStruct();
			//
			try
			{
				byte[]	bsFileContent = new byte[fs.Length] ;
				fs.Read (bsFileContent, 0, (int)fs.Length);
				fs.Close ();

				//解密
				bsFileContent = Decrypt(bsFileContent,EncryptKey);

				//获得信息内容
				int len = bsFileContent[NSIZE]*256 + bsFileContent[NSIZE+1];
				// len is big-endian from the two bytes at NSIZE, so 0x01,0x02 gives 258. Each
				// message byte comes from a two-byte big-endian, 1-based position after the
				// header, so position 1 selects bsFileContent[0]; a position out of range throws
				// and is rewrapped by the catch below.
				byte[] bsTmpSource = new byte[len];
				for(int i=0;i<len;i++)
				{
					int index = bsFileContent[NSIZE+2+2*i]*256 + bsFileContent[NSIZE+2+2*i+1];
					bsTmpSource[i] = bsFileContent[index-1];
				}

				// The picked bytes decode as GB2312 and must split into at least seven comma
				// fields; fewer throws, and that error is rewrapped below.
				StringCollection infos = GetSplitSubsFromString(System.Text.Encoding.GetEncoding("GB2312").GetString(bsTmpSource),",");
				tmpStruct.SignName = infos[0];
				tmpStruct.AwardTo = infos[1];
				tmpStruct.AwardFrom = infos[2];
				tmpStruct.SignUserID = infos[3];
				tmpStruct.SignUserPassword = infos[4];
				if (infos[5].Trim() != "")
					tmpStruct.StartTime = DateTime.Parse(infos[5],new CultureInfo("zh-CN", true));
				else
					tmpStruct.StartTime = DateTime.MinValue ;
				if (infos[6].Trim() != "")
					tmpStruct.EndTime = DateTime.Parse(infos[6],new CultureInfo("zh-CN", true));
				else
					tmpStruct.EndTime = DateTime.MaxValue ;
			}
			catch(Exception ex)
			{
				// Any failure while reading, decoding or parsing surfaces as a plain Exception
				// carrying only the inner message.
				throw new Exception("[ConnectionStringManager:UnSignFile()]签名文件解析错误！Message:" + ex.Message);
			}
			//
			return tmpStruct;
		}

		/// <summary>
		/// After each match only one character past pos is skipped. Every piece but the last is
		/// trimmed, so " a, b " gives "a" and " b "; an empty input gives one empty entry.
		/// </summary>
		private static StringCollection GetSplitSubsFromString(string fromString, string splitFlag)
		{
			StringCollection values = new StringCollection();

			string	sTmp = fromString ;
			for(;;)
			{
				int	pos = sTmp.IndexOf(splitFlag);
				if (pos==-1)
				{
					values.Add(sTmp);
					break;
				}
				values.Add(sTmp.Substring(0,pos).Trim()) ;
				sTmp = sTmp.Substring(pos+1);
			}

			return values ;
		}

		/// <summary>
		/// Returns the upper-case hex digest that the web forms helper produces for the named
		/// algorithm.
		/// </summary>
		public string SHA1(string source)
		{
			return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(source,"SHA1");
		}

		public string MD5(string source)
		{
			return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(source,"MD5");
		}
		
		#region Rijndael Algorithm
		/// <summary>
		/// GenerateKey is called only to learn the key size in bytes; the random key is discarded,
		/// and Key is cut or space-padded to that size and ASCII-encoded, so every call returns the
		/// same bytes.
		/// </summary>
		private byte[] GetLegalKey() 
		{
			string sTemp = Key;
			mobjCryptoService.GenerateKey();
			byte[] bytTemp = mobjCryptoService.Key;
			int KeyLength = bytTemp.Length;
			if (sTemp.Length > KeyLength)
				sTemp = sTemp.Substring(0, KeyLength);
			else if (sTemp.Length < KeyLength)
				sTemp = sTemp.PadRight(KeyLength, ' ');
			return ASCIIEncoding.ASCII.GetBytes(sTemp);
		}

		/// <summary>
		/// Same sizing step for the IV: the generated IV's length fixes how much of the fixed text
		/// is used.
		/// </summary>
		private byte[] GetLegalIV() 
		{
			string sTemp = "YOUR_ENCRYPTION_IV";
			mobjCryptoService.GenerateIV();
			byte[] bytTemp = mobjCryptoService.IV;
			int IVLength = bytTemp.Length;
			if (sTemp.Length > IVLength) 
				sTemp = sTemp.Substring(0, IVLength);
			else if (sTemp.Length < IVLength) 
				sTemp = sTemp.PadRight(IVLength, ' ');
			return ASCIIEncoding.ASCII.GetBytes(sTemp);
		}

		/// <summary>
		/// UTF-8 bytes are encrypted with the fixed key and IV; FlushFinalBlock writes the padded
		/// last block, and ToArray still works after the MemoryStream is closed.
		/// </summary>
		public string Encrypto(string Source) 
		{
			byte[] bytIn = System.Text.UTF8Encoding.UTF8.GetBytes(Source);
			MemoryStream ms = new MemoryStream();
			mobjCryptoService.Key = GetLegalKey();
			mobjCryptoService.IV = GetLegalIV();
			ICryptoTransform encrypto = mobjCryptoService.CreateEncryptor();
			CryptoStream cs = new CryptoStream(ms, encrypto, CryptoStreamMode.Write);
			cs.Write(bytIn, 0, bytIn.Length);
			cs.FlushFinalBlock();
			ms.Close();
			byte[] bytOut = ms.ToArray();
			return Convert.ToBase64String(bytOut);
		}

		/// <summary>
		/// Reverses Encrypto: Base64 to bytes, decrypt with the same key and IV, read back as text;
		/// bad Base64 or padding throws.
		/// </summary>
		public string Decrypto(string Source) 
		{
			byte[] bytIn = System.Convert.FromBase64String(Source);
			MemoryStream ms = new MemoryStream(bytIn, 0, bytIn.Length);
			mobjCryptoService.Key = GetLegalKey();
			mobjCryptoService.IV = GetLegalIV();
			ICryptoTransform encrypto = mobjCryptoService.CreateDecryptor();
			CryptoStream cs = new CryptoStream(ms, encrypto, CryptoStreamMode.Read);
			StreamReader sr = new StreamReader(cs);
			return sr.ReadToEnd();
		}

		/// <summary>
		/// Initialized at construction, so it is set before any call to GetLegalKey even though it
		/// is declared last.
		/// </summary>
		private string Key = "YOUR_ENCRYPTION_KEY";
		#endregion
	}

}
