/*
 * Computes an MD5 digest of a file's full contents as hex text, which AssetBundleManager compares
 * with the server's MD5 values.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class FileMD5Helper{
  public static string GenerateFileMD5Upper(string url)
  {
    if(!File.Exists(url))
      return string.Empty;

    byte[] HashData = File.ReadAllBytes(url);

    if(HashData == null)
      return string.Empty; 
    
    System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
    byte[] vData = md5.ComputeHash(HashData); 
    return byteArrayToString(vData);
  } 

  static string byteArrayToString(byte[] arrInput)
  { 
    StringBuilder sOutput = new StringBuilder(arrInput.Length); 
    for (int i=0; i < arrInput.Length; i++)
      sOutput.Append(arrInput[i].ToString("x2"));
    return sOutput.ToString(); 
  }
}
