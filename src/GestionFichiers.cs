/*
 * File-system helpers: one checks whether a file can be opened exclusively, the others copy,
 * delete and list directory trees recursively. Each recursive method calls itself once per
 * subdirectory. Each level wraps a failure through ExceptionMessage.MessageException, so an error
 * deep in a tree reaches the caller wrapped once per level, and the last text stays in
 * ExceptionMessage's shared field.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{

	public static class ExtensionFile
	{
		public static Boolean EstOuvert(string ch_V_Fichier)
		{
			try
			{
				// Opening for read and write with FileShare.None fails while any other handle is
				// open. Because every exception gives true, a missing or inaccessible file also
				// counts as open, as the test checks.
				using (FileStream _ = new FileStream( ch_V_Fichier, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {}
				return false;
			}
			catch
			{
				return true;
			}
		}
	}

	public static class ExtensionDirectory
	{
		public static void Copy( string sourceDirName, string destDirName, bool copySubDirs)
		{
		    try
			{
					// A missing source directory ends in the catch below, wrapped with the source
					// and destination names.
					DirectoryInfo dir = new DirectoryInfo(sourceDirName);
			    DirectoryInfo[] dirs = dir.GetDirectories();
			    if (!dir.Exists)
			    {
			        throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
			    }
			
			    // If the destination directory doesn't exist, create it. 
			    if (!Directory.Exists(destDirName))
			    {
			        Directory.CreateDirectory(destDirName);
			    }
			
			    // Get the file contents of the directory to copy.
			    FileInfo[] files = dir.GetFiles();
			
			    foreach (FileInfo file in files)
			    {
			        // Create the path to the new copy of the file.
							string temppath = Path.Combine(destDirName, file.Name);
			
			        // Copy the file.
			        file.CopyTo(temppath, false);
			    }
			
			    // If copySubDirs is true, copy the subdirectories.
			    if (copySubDirs)
			    {
			        // Subdirectories are copied only when copySubDirs is true, and the flag is
			        // passed down so the whole tree is copied.
			        foreach (DirectoryInfo subdir in dirs)
			        {
			            // Create the subdirectory.
									string temppath = Path.Combine(destDirName, subdir.Name);
			
			            // Copy the subdirectories.
									Copy(subdir.FullName, temppath, copySubDirs);
			        }
			    }
			}
			catch ( Exception e )
			{
				throw new Exception( ExceptionMessage.MessageException( "Erreur durant la copie du répertoire " + sourceDirName + " vers " + destDirName , e )) ;
			}
		}
		
		public static void DeleteAll( string target_dir )
		{
			try
			{
				string[] files = Directory.GetFiles( target_dir );
				string[] dirs = Directory.GetDirectories( target_dir );
				
				foreach (string file in files)
				{
					// Resetting attributes to Normal clears read-only, which would otherwise make
					// File.Delete fail.
					File.SetAttributes( file, FileAttributes.Normal );
					File.Delete( file );
				}
				
				foreach ( string dir in dirs )
				{
					DeleteAll( dir );
				}
				
				// This delete is not recursive; it succeeds only because the files and
				// subdirectories were removed first.
				Directory.Delete( target_dir, false );
			}
			catch ( Exception e )
			{
				throw new Exception( ExceptionMessage.MessageException( "Message de l'exception" , e )) ;
			}
		}
		
		public static System.Collections.Generic.List<string> GetAllFiles( string target_dir )
		{
			try
			{
				System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
				
				string[] files = Directory.GetFiles( target_dir );
				string[] dirs = Directory.GetDirectories( target_dir );
				
				// Listing is pre-order: a directory's own files come before those of its
				// subdirectories, e.g. copie/a.txt then copie/sous/b.txt.
				foreach (string file in files)
				{
					result.Add( file );
				}
				
				foreach ( string dir in dirs )
				{
					result.AddRange( GetAllFiles( dir ));
				}

				return result;
			}
			catch ( Exception e )
			{
				throw new Exception( ExceptionMessage.MessageException( "Message de l'exception" , e )) ;
			}
		}

		[TestClass]
		public class Tests
		{
			[TestMethod]
			public void EstOuvert_AsExpected()
			{
				File.WriteAllText( "ouvert.txt", "" );
				using ( new FileStream( "ouvert.txt", FileMode.Open, FileAccess.Read, FileShare.Read ))
					Assert.IsTrue( ExtensionFile.EstOuvert( "ouvert.txt" ));
				Assert.IsFalse( ExtensionFile.EstOuvert( "ouvert.txt" ));
				File.Delete( "ouvert.txt" );
				Assert.IsTrue( ExtensionFile.EstOuvert( "ouvert.txt" ));
			}

			[TestMethod]
			public void Copy_GetAllFiles_DeleteAll_AsExpected()
			{
				Directory.CreateDirectory( Path.Combine( "source", "sous" ));
				File.WriteAllText( Path.Combine( "source", "a.txt" ), "a" );
				File.WriteAllText( Path.Combine( "source", "sous", "b.txt" ), "b" );

				Copy( "source", "copie", true );
				CollectionAssert.AreEqual( new[] { Path.Combine( "copie", "a.txt" ), Path.Combine( "copie", "sous", "b.txt" ) }, GetAllFiles( "copie" ));
				Assert.AreEqual( "b", File.ReadAllText( Path.Combine( "copie", "sous", "b.txt" )));
				// Un fichier déjà présent dans la destination arrête la copie
				Assert.ThrowsException<Exception>( () => Copy( "source", "copie", false ));

				DeleteAll( "source" );
				DeleteAll( "copie" );
				Assert.IsFalse( Directory.Exists( "source" ) || Directory.Exists( "copie" ));
			}
		}
	}
}
