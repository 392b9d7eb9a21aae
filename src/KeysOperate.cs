/*
 * Static helpers that test a single character against allowed character ranges and upper-case
 * ASCII letters; the instance constructor holds no state.
 */
using System;
 
namespace MimeDor
{
    /// <summary>
    /// 用来校验输入字符串的类
    /// </summary>
    public class KeysOperate 
    {
        public KeysOperate()
        {
        }

        /// <summary>
        /// 结果为假表示字符编码大于190
        /// </summary>
        /// <param name="KeyChar"></param>
        /// <returns></returns>
        public static bool ControlNumberChar(char KeyChar)
        {  
            bool bInvalid;
            if ((KeyChar < '0' || KeyChar > '9') 
                &&(KeyChar < 'A' || KeyChar >'Z') 
                && (KeyChar < 'a' || KeyChar > 'z')
                && KeyChar != (char)8)
            {
                // Reached only for characters outside 0-9, A-Z, a-z and backspace (8). Any code
                // above 190 is also above 110 and outside 96-105, so bInvalid is true exactly when
                // the code exceeds 190: '-' (45) makes the method return true, code 200 makes it
                // return false.
                bInvalid = (KeyChar < (char)96 || KeyChar > (char)105)
                    && KeyChar > (char)110
                    && KeyChar > (char)190;
            }
            else
            {
                bInvalid = false;
            }

            if (!bInvalid)
            {
               return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 将字符串中的英文字母转换成大写
        /// </summary>
        /// <param name="KeyChar"></param>
        /// <returns></returns>
        public static char ConvertToUpper(char KeyChar)
        {
           // The range 'A' to 'z' also admits the six symbols between 'Z' and 'a'; ToUpper leaves
           // those unchanged, so they come back as given.
           if (KeyChar >= 'A' && KeyChar <='z')
           {
                return KeyChar.ToString().ToUpper()[0];
           }
           else
           {
               return KeyChar;
           }
        }

    }
}
