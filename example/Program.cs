/*
 * Encrypts and then decrypts each command-line argument twice. The first pass uses the static
 * DorvitecDecEncryption, and the second uses one EncryptNew instance with its own 8-byte SetKEY
 * and SetVI. Each encoded string is printed next to its decoded form.
 */
using System;
namespace Dorvitec.Security.Example
{
    /// <summary>
    /// 範例: 以共用金鑰及自有金鑰加密並解密每個命令列參數.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // The instance is built once, before the loop, so every argument uses the same key and
            // VI.
            EncryptNew encrypt = new EncryptNew { SetKEY = new byte[] { 11, 22, 33, 44, 55, 66, 77, 88 }, SetVI = new byte[] { 88, 77, 66, 55, 44, 33, 22, 11 } };
            foreach (string text in args)
            {
                string shared = DorvitecDecEncryption.Encode(text);
                Console.WriteLine("DorvitecDecEncryption: " + shared + " -> " + DorvitecDecEncryption.Decode(shared));
                string own = encrypt.Encode(text);
                Console.WriteLine("EncryptNew: " + own + " -> " + encrypt.Decode(own));
            }
        }
    }
}
