/*
 * Starts external programs, optionally waiting for them to exit, and starts a program under other
 * credentials. The full-path Lance splits its path into directory and file name and passes
 * everything to the main Lance, which also uses that directory as the working directory. RunAs
 * builds its password with MakeSecureString. Errors inside the main Lance, including its own
 * checks, are rethrown wrapped with the inner exception's full text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
	/// <summary>
	/// Description of GestionProcess.
	/// </summary>
	public static class Executable
	{
		public static void Lance( string ch_V_RepertoireExe, string ch_V_NomExe, bool bo_AttenteFinExe = false, string ch_V_Argument = "", bool bo_V_AttenteFinFichierDansArgument = false )
		{
			try
			{
				// Directory and name must both pass the EstVide check, otherwise the else branch
				// throws before any process is created.
				if ( !ExtensionString.EstVide( ch_V_RepertoireExe ) && !ExtensionString.EstVide( ch_V_NomExe ))
				{
					using (Process p = new Process())
					{
						p.StartInfo.FileName = Path.Combine( ch_V_RepertoireExe, ch_V_NomExe );
						p.StartInfo.WorkingDirectory = ch_V_RepertoireExe ;
					
						if ( !ExtensionString.EstVide(  ch_V_Argument ))
						{
							p.StartInfo.Arguments = ch_V_Argument;
						}
					
						bool bo_Started = p.Start();
					
						if ( bo_AttenteFinExe == true )
						{
							p.WaitForExit();
						}
					
						if ( bo_Started == false ) throw new Exception( "Erreur, Impossible de lancer l'application. | " );
					
						// Chemin d'accès à un fichier ??
						if ( bo_V_AttenteFinFichierDansArgument )
						{
							// The whole argument, with double quotes removed, is taken as one file
							// path, e.g. "\"C:\\out.pdf\"" becomes C:\out.pdf. If no such file
							// exists the method returns at once; otherwise it polls
							// ExtensionFile.EstOuvert until the file can be opened exclusively.
							string fileName = ch_V_Argument.Replace("\"", "");
						
							if ( !File.Exists( fileName )) return;

							while(true)
							{
								if ( !ExtensionFile.EstOuvert( fileName )) return;
							}
						}
					}
				}
				else
				{
					throw new Exception( "Erreur, le répertoire ou le nom de l'executable que l'on tente de lancer est nul. | " );
				}
			}
			catch(Exception e)
			{
				throw new Exception( "Erreur lors de la tentative de lancement de l'executable sur le serveur. | " + e.ToString()) ;
			}
		}
		
		public static void Lance( string ch_V_NomCompletExe, bool bo_AttenteFinExe = false, string ch_V_Argument = "", bool bo_V_AttenteFinFichierDansArgument = false )
		{
			// FileInfo only parses the path, e.g. "/opt/outil/run.sh" gives directory "/opt/outil"
			// and name "run.sh".
			FileInfo fichier = new FileInfo( ch_V_NomCompletExe );
			string ch_V_RepertoireExe =  fichier.DirectoryName ;
			string ch_V_NomExe =  fichier.Name ;
			Lance( ch_V_RepertoireExe, ch_V_NomExe, bo_AttenteFinExe, ch_V_Argument, bo_V_AttenteFinFichierDansArgument) ;
		}

		public static void RunAs( string ch_V_NomExe, string ch_V_RepertoireExe, string username, string password )
		{
			using (Process process = new Process())
			using (SecureString motDePasse = MakeSecureString(password))
			{
				process.StartInfo.FileName = ch_V_NomExe;
				process.StartInfo.WorkingDirectory = ch_V_RepertoireExe;
				process.StartInfo.UserName = username;
				process.StartInfo.Password = motDePasse;
				// ProcessStartInfo requires UseShellExecute false when UserName is set. The method
				// returns right after Start without waiting, and disposing the Process object does
				// not stop the started program.
				process.StartInfo.UseShellExecute = false;
				process.Start();
			}
		}
		
		public static SecureString MakeSecureString(string text)
		{
			// Characters are appended one by one. The caller owns the result and disposes it, as
			// RunAs does with its using. A null text throws at text.Length.
			SecureString str = new SecureString();
			for ( int i = 0 ; i < text.Length ; i++ )
			{
				str.AppendChar(text[i]);
			}
			return str;
		}

		[TestClass]
		public class Tests
		{
			[TestMethod]
			public void Lance_AsExpected()
			{
				string sRepertoire = Path.GetFullPath( "executable" );
				string sScript = Path.Combine( sRepertoire, "script.sh" );
				Directory.CreateDirectory( sRepertoire );
				// Le script attend une seconde puis écrit ses arguments dans sortie.txt, dans son répertoire de travail
				File.WriteAllText( sScript, "#!/bin/sh\nsleep 1\necho \"$@\" > sortie.txt\n" );
				Process.Start( "chmod", "+x " + sScript ).WaitForExit();

				Lance( sScript, true, "a b" );
				Assert.AreEqual( "a b\n", File.ReadAllText( Path.Combine( sRepertoire, "sortie.txt" )));
				Directory.Delete( sRepertoire, true );
			}

			[TestMethod, ExpectedException( typeof( Exception ))]
			public void Lance_NomVide()
			{
				Lance( "executable", "" );
			}
		}
	}
}
