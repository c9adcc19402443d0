/*
 * Converts strings to Base64 ciphertext and back with one static key shared by both methods.
 * Encrypt UTF-8 encodes the text, runs Rijndael in ECB mode with PKCS7 padding, then
 * Base64-encodes the bytes. Decrypt undoes those steps in reverse order, so only output made with
 * the same key round-trips.
 */
using UnityEngine;
using System;

public class AES 
{
    /// <summary>
    /// The UTF-8 byte count of this string becomes the key size, so it must be 16, 24 or 32 bytes
    /// or assigning Key throws.
    /// </summary>
    private static string EncKeyCodeValueString = "REPLACE_WITH_32_CHARACTER_KEY_00";

     public static string Encrypt(string toEncrypt)
     {
         byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(EncKeyCodeValueString);
         byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

         System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();
         rDel.Key = keyArray;
         rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
         rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
         
         System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateEncryptor();
         // One TransformFinalBlock call handles the whole input, and PKCS7 pads it up to the
         // 16-byte block. A 5-byte string becomes 16 cipher bytes, which is 24 Base64 characters.
         byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
         return Convert.ToBase64String(resultArray, 0, resultArray.Length);
     }

     public static string Decrypt(string toDecrypt)
     {
         byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(EncKeyCodeValueString);
         byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
         
         System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();
         rDel.Key = keyArray;
         rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
         rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
         
         System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateDecryptor();
         byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
         return System.Text.Encoding.UTF8.GetString(resultArray);
     }
}
