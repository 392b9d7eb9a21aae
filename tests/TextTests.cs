/*
 * Tests for Chinese-to-pinyin conversion, hashing and reversible encryption, key-code checks, age
 * text and host lookup. Each fact calls the static helpers, or a new CryptManage, with fixed
 * inputs.
 */
using System;
using System.Net;
using System.Net.Sockets;
using MimeDor;
using Xunit;

namespace MimeDor.Tests
{
	public class TextTests
	{
		[Fact]
		public void GetPY_GivesPinyinAndEmptyForUnknownChar()
		{
			Assert.Equal("Zhong", CHNTOPY.GetPY('中'));
			// A character without pinyin gives an empty string rather than throwing.
			Assert.Equal("", CHNTOPY.GetPY('x'));
			Assert.Equal("ZhongGuo", CHNTOPY.GetPY("中国"));
			Assert.Equal("Zhong Guo Ren Min Yi Yuan", CHNTOPY.GetPY("中国人民医院", " "));
			Assert.Equal("Lv", CHNTOPY.GetPY("绿"));
			// The separator still goes on both sides of an unknown character's empty pinyin, so
			// "x" leaves two dashes.
			Assert.Equal("Zhong--Guo", CHNTOPY.GetPY("中x国", "-"));
		}

		[Fact]
		public void GetPYHead_KeepsOrDropsUnknownChars()
		{
			Assert.Equal('Z', CHNTOPY.GetPYHead('张'));
			Assert.Equal('\0', CHNTOPY.GetPYHead('x'));
			// true keeps non-Chinese characters as they are, and false drops them.
			Assert.Equal("ZSFabc", CHNTOPY.GetPYHead("张三丰abc", true));
			Assert.Equal("ZSF", CHNTOPY.GetPYHead("张三丰abc", false));
		}

		[Fact]
		public void MD5AndSHA1_GiveUpperCaseHex()
		{
			CryptManage crypt = new CryptManage();
			// Digests are expected as upper-case hexadecimal with no separators.
			Assert.Equal("900150983CD24FB0D6963F7D28E17F72", crypt.MD5("abc"));
			Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", crypt.SHA1("abc"));
		}

		[Fact]
		public void Encrypto_IsBase64ThatDecryptoTurnsBack()
		{
			CryptManage crypt = new CryptManage();
			string encrypted = crypt.Encrypto("张三丰 abc");
			Assert.NotEqual("张三丰 abc", encrypted);
			// This throws, and so fails the test, if the output is not valid Base64.
			Convert.FromBase64String(encrypted);
			// A separate instance decrypts the text, so decryption must not rely on state in the
			// encrypting instance.
			Assert.Equal("张三丰 abc", new CryptManage().Decrypto(encrypted));
		}

		[Fact]
		public void ControlNumberChar_FalseOnlyAbove190()
		{
			Assert.True(KeysOperate.ControlNumberChar('a'));
			Assert.True(KeysOperate.ControlNumberChar((char)190));
			Assert.False(KeysOperate.ControlNumberChar((char)191));
			Assert.Equal('A', KeysOperate.ConvertToUpper('a'));
			Assert.Equal('1', KeysOperate.ConvertToUpper('1'));
		}

		[Fact]
		public void GetVAge_HoursMonthsDaysYears()
		{
			DateTime today = new DateTime(2024, 3, 10, 10, 0, 0);
			// From 08:00 the day before to 10:00 is 26 hours, and at this span the age is given in
			// hours.
			Assert.Equal("26小时", PublicFuncClass.GetVAge(today, new DateTime(2024, 3, 9, 8, 0, 0)));
			Assert.Equal("9天", PublicFuncClass.GetVAge(today, new DateTime(2024, 3, 1)));
			Assert.Equal("2月", PublicFuncClass.GetVAge(today, new DateTime(2024, 1, 10)));
			// One month brings it to the 20th of February, then a 29-day February leaves 19 days
			// to the reference day.
			Assert.Equal("1月19天", PublicFuncClass.GetVAge(today, new DateTime(2024, 1, 20)));
			Assert.Equal("4岁", PublicFuncClass.GetVAge(today, new DateTime(2020, 3, 10)));
			// This is three years and nine months. Leftover days are not shown once the age
			// reaches years.
			Assert.Equal("3岁9月", PublicFuncClass.GetVAge(today, new DateTime(2020, 5, 20)));
			// A birth time after the reference gives an empty string.
			Assert.Equal("", PublicFuncClass.GetVAge(today, today.AddDays(1)));
		}

		[Fact]
		public void HostInfo_GivesNameAndAddresses()
		{
			Assert.NotEqual("", PublicFuncClass.GetMyComputerName());
			IPAddress.Parse(PublicFuncClass.GetMyIpAddress());
			// GetHosVIP is expected to give an IPv4 address.
			Assert.Equal(AddressFamily.InterNetwork, IPAddress.Parse(PublicFuncClass.GetHosVIP()).AddressFamily);
		}
	}
}
