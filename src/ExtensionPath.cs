/*
 * Returns the directory part of a path with each platform separator replaced by the alternate one.
 * For example, "\rep\sous\fichier.txt" on Windows gives "/rep/sous"; where both separators are
 * '/', the text is unchanged.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
	public static class ExtensionPath
	{
		public static string GetDirectoryNameSlash(string ch_V_Url)
		{
			string ch_V_Repertoire = string.Empty;
			
			try
			{
				ch_V_Repertoire = Path.GetDirectoryName( ch_V_Url );
				// For a root path GetDirectoryName returns null, so Replace throws. The catch
				// wraps the error and also stores its text in ExceptionMessage's shared field.
				ch_V_Repertoire = ch_V_Repertoire.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				
				return ch_V_Repertoire;
			}
			catch ( Exception e )
			{
				throw new Exception( ExceptionMessage.MessageException( "Erreur lors de l'obtention du chemin d'accès distant au fichier" , e )) ;
			}
		}

		[TestClass]
		public class Tests
		{
			[TestMethod]
			public void GetDirectoryNameSlash_AsExpected()
			{
				Assert.AreEqual( "/rep/sous", GetDirectoryNameSlash( Path.Combine( Path.DirectorySeparatorChar + "rep", "sous", "fichier.txt" )));
				// La racine n'a pas de répertoire parent
				Assert.ThrowsException<Exception>( () => GetDirectoryNameSlash( Path.GetPathRoot( Environment.CurrentDirectory )));
			}
		}
	}
}
