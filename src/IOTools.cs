/*
 * File-system helpers for the bundle folder: delete a file and prune its emptied folder, create a
 * file path's parent folder before writing, and report a size in kilobytes.
 */
using UnityEngine;
using System.IO;

public class IOTools{
  //依照path的路徑進行刪除檔案
  public static bool DeleteFile(string path)
  {
    bool isSuccess = false;
    try
    {
      if(File.Exists(path))
      {
        File.Delete(path);
      }
      // The parent folder is removed only when no files remain anywhere below it; empty subfolders
      // go with it.
      DeleteDirectory(Path.GetDirectoryName(path));
      isSuccess = true;
    }catch(IOException e){
      Debug.LogError("DeleteFile:" + e.Message);
    }
    return isSuccess;
  }

  //依照path的路徑進行刪除檔案
  public static bool DeleteDirectory(string path)
  { 
    bool isSuccess = false; 
    try
    { 
      if(Directory.Exists(path)&&(Directory.GetFiles(path, "*", SearchOption.AllDirectories).Length==0))
      { 
        Directory.Delete(path,true); 
      }
      isSuccess = true;
    }catch(IOException e){
      Debug.LogError("DeleteDirectory:" + e.Message);
    } 
    return isSuccess;
  } 

  public static void DirectoryExists(string path)
  { 
    // The path is a file path, so it is the parent folder that gets created.
    DirectoryInfo TempDI = new DirectoryInfo(Path.GetDirectoryName(path));
    if (!TempDI.Exists)
    { 
      TempDI.Create(); 
      TempDI = new DirectoryInfo(Path.GetDirectoryName(path));
    } 
  }
  
  //獲去檔案大小
  public static int GetFileSize(string path)
  {  
    int Size = 0; 
    FileInfo fileInfo = new FileInfo(path);
    if(fileInfo.Exists)
    Size =  Mathf.RoundToInt(fileInfo.Length/1024); 
    return Size;
  }
}
