/*
 * Static file-system helpers that report their outcome as a bool. CreateFolder, DeleteFolder and
 * the byte-writing CreateFile catch exceptions and return false, while GetMD5HashFromFile returns
 * an empty string on any exception.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class FileHelper {
		
		/// <summary>
		/// Returns true both when the folder is created and when it already exists.
		/// </summary>
		public static bool CreateFolder(string path)
		{	
			try
			{
				if(!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);

				}
				
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		public static bool CreateFile(string path)
		{	
			try
			{
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Deletes recursively and returns false when the folder does not exist.
		/// </summary>
		public static bool DeleteFolder(string path)
		{
			try
			{
				if(Directory.Exists(path))
					Directory.Delete (path, true);
				else
				{
					return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		public static bool DeleteFile(string path)
		{
			// Returns true whether or not a file was there to delete.
			FileInfo file =new FileInfo(path);
			if (file.Exists)
			{
				file.Delete ();	
			}
			
			return true;
		}
		
		public static bool IsFileExist(string path)
		{
			FileInfo file =new FileInfo(path);
			if (file.Exists)
			{
				return true;
			}
			return false;
		}
		
		public static bool CreateFile(string url,byte[] info)
		{
			try
			{
				FileInfo f = new FileInfo(url);
				// The parent folder is the text before the last '/', so "a/b/c.bin" gives "a/b". A
				// path with no '/' makes LastIndexOf return -1, Substring throws, and the method
				// returns false.
				CreateFolder(url.Substring(0,url.LastIndexOf("/")));
				// Any existing file is removed first, so the result holds exactly the given bytes.
				if (f.Exists)
				{
					f.Delete();
					
				}
				
				Stream write = f.Create();	
				write.Write(info,0,info.Length);	
				write.Close();
				write.Dispose ();
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		static public string GetMD5HashFromFile(string filePath) 
		{ 
			try 
			{
				FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read); 
				
				System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider(); 
				byte[] retVal = md5.ComputeHash(file); 
				file.Close();  
				
				// Each of the 16 digest bytes becomes two lowercase hex digits through "x2",
				// giving a 32-character string.
				StringBuilder sb = new StringBuilder(); 
				for (int i = 0; i < retVal.Length; i++) 
				{ 
					sb.Append(retVal[i].ToString("x2")); 
				} 
				return sb.ToString(); 
			} 
			catch(Exception ex) 
			{ 
				return string.Empty;  
			} 
		} 
	}
}
