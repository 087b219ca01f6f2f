/*
 * Encrypts strings with DES and returns them as Base64 text, and turns such text back into the
 * original string. Encode converts the text to UTF-8, writes it through an encrypting CryptoStream
 * into memory and Base64-encodes the result; Decode reverses each step. Both methods read the key
 * and IV from static fields shared by every caller, so a setter must run before the calls it
 * should affect.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
namespace Dorvitec.Security
{
    public class DorvitecDecEncryption
    {
        private static byte[] K_KEY = { 1, 2, 3, 4, 5, 6, 7, 8 };
        private static byte[] K_VI = { 8, 7, 6, 5, 4, 3, 2, 1 };
        /// <summary>
        /// This is an instance property, but it writes the static field, so setting it on any
        /// instance changes the key for every later Encode and Decode call.
        /// </summary>
        public byte[] SetKEY
        {
            set
            {
                K_KEY = value;
            }
        }
        public byte[] SetVI
        {
            set
            {
                K_VI = value;
            }
        }
        public static string Encode(string sourceString)
        {
            // DES.Create defaults to CBC mode with PKCS7 padding, so the ciphertext is padded up
            // to whole 8-byte blocks, and an empty string still yields one block.
            DES des = DES.Create();
            // Key and IV must each be 8 bytes, or the DES property setter throws.
            des.Key = K_KEY;
            des.IV = K_VI;

            MemoryStream memstream = new MemoryStream();
            //宣告永久性儲存資料暨網路資料流之資料流
            CryptoStream desEncStream = new CryptoStream(
                memstream, des.CreateEncryptor(), CryptoStreamMode.Write);

            byte[] sourceBytes = System.Text.Encoding.UTF8.GetBytes(sourceString);
            desEncStream.Write(sourceBytes, 0, sourceBytes.Length);
            // FlushFinalBlock writes the padded last block; calling ToArray before it would lose
            // those bytes.
            desEncStream.FlushFinalBlock();

            byte[] encBytes = memstream.ToArray();

            desEncStream.Close();
            memstream.Close();

            return Convert.ToBase64String(encBytes);//重要!在傳送資料時如果出現'#'時會有問題,但可使用base64來做轉換至64進位
        }

        /// <summary>
        /// 解密方法
        /// </summary>
        /// <param name="sourceString">Base64 格式的加密字串</param>
        /// <returns>解密後的字串</returns>
        public static string Decode(string sourceString)
        {
            //將 Base64 字串轉換成位元組陣列。
            byte[] encBytes = Convert.FromBase64String(sourceString);

            //建構永久儲存資料及網路資料流之資料流類別，其以記憶體
            MemoryStream memstream = new MemoryStream(encBytes);

            //實作 Data Encryption Standard (DES) 演算法的加密服務提供者 (CSP) 包裝函式。
            DES des = DES.Create();

            des.Key = K_KEY;
            des.IV = K_VI;


            //使用資料流、解密轉換與讀取模式，初始化 CryptoStream 類別的新執行個體。

            CryptoStream desDecStream = new CryptoStream(
                memstream, des.CreateDecryptor(), CryptoStreamMode.Read);

            // The buffer is sized from the Base64 length, which is always longer than the
            // ciphertext, and the plaintext is shorter than the ciphertext. For example, 5 bytes
            // pad to 8 bytes, which become 12 Base64 characters, so a 12-byte buffer holds the 5.
            byte[] sourceBytes = new byte[sourceString.Length]; // 用實際的加密字元長度

            int offset = 0, count;
            // Read can return fewer bytes than asked for, so the loop repeats until it returns 0,
            // leaving offset equal to the plaintext length.
            while ((count = desDecStream.Read(sourceBytes, offset, sourceBytes.Length - offset)) > 0)//讀取
            {
                offset += count;
            }

            desDecStream.Close();
            memstream.Close();
            des.Dispose();

            return System.Text.Encoding.UTF8.GetString(sourceBytes, 0, offset);//傳回解密後程式碼。
        }
    }
}
