/*
 * Compiles C# source read from a file and runs one static method of the compiled assembly,
 * returning its result as a string. CompileString hands its arguments to Compile. Compile reads a
 * '|'-separated list of assembly names through Fichiers, adds each one as a reference and compiles
 * the source text. It then returns either the compiler errors joined into one text or the result
 * of the named method, invoked by reflection. Both methods wrap any exception in a new one
 * carrying the inner exception's full text, so a failure inside Compile reaches the caller wrapped
 * twice.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
	public static class CompileDynamique
	{
		/// <summary>
		/// Compile errors do not throw. They come back as text starting with "Il y a eu des
		/// erreurs", so callers must tell success from failure by the content. A null result casts
		/// to null; any other non-string result fails the cast and is rethrown wrapped.
		/// </summary>
		public static string CompileString(string ch_V_EmplacementClasse, string ch_V_EmplacementReferences, string ch_V_NomClasse, string ch_V_NomFonction)
		{
			try
			{
				return (string)Compile(ch_V_EmplacementClasse, ch_V_EmplacementReferences, ch_V_NomClasse, ch_V_NomFonction);
			}
			catch(Exception e)
			{
				throw new Exception("Erreur durant le cast en string de la compilation dynamique. | " + e.ToString()) ;
			}
		}
		
		private static object Compile(string ch_V_EmplacementClasse, string ch_V_EmplacementReferences, string ch_V_NomClasse, string ch_V_NomFonction)
		{
			try
			{
				using CSharpCodeProvider provider = new CSharpCodeProvider();
				CompilerParameters parameters = new CompilerParameters();
				Fichiers reference = new Fichiers( ch_V_EmplacementReferences );
				
				reference.Lire();
				// The references file holds assembly names separated by '|'; spaces and line breaks
				// around each name are trimmed.
				string[] references = reference.Contenu.Split( '|' );
				
				foreach(string item in references)
				{
					parameters.ReferencedAssemblies.Add(item.Trim());
				}
				
				Fichiers _scriptASource = new Fichiers( ch_V_EmplacementClasse );
				_scriptASource.Lire();
	           	// The script text went through the Fichiers.Contenu setter, so entities such as
	           	// "&lt;" are already turned into characters before compiling.
	           	CompilerResults results = provider.CompileAssemblyFromSource(parameters, _scriptASource.Contenu);

				// Errors is checked before CompiledAssembly is touched, and each CompilerError is
				// appended through its ToString, one per line.
				if (results.Errors.HasErrors)
				{
					string messageErreur = "Il y a eu des erreurs dans la compilation d'un script :\n";

					foreach (CompilerError error in results.Errors)
					   messageErreur += error + "\n";
					
					return messageErreur;
				}
                // GetType needs the namespace-qualified name, e.g. "Essai.Script". Invoke with no
                // target and no arguments only suits a public static parameterless method. A
                // missing type or method gives a null reference that ends in the catch below.
                object o = results.CompiledAssembly.GetType(ch_V_NomClasse).GetMethod(ch_V_NomFonction).Invoke(null, null);

				return o;
			}
			catch(Exception e)
			{
				throw new Exception("Erreur durant la compilation dynamique. | " + e.ToString()) ;
			}
		}

		[TestClass]
		public class Tests
		{
			[TestMethod]
			public void CompileString_AsExpected()
			{
				File.WriteAllText("references.txt", "System.dll|System.Core.dll");
				// Les entités sont remplacées avant la compilation : &lt; devient <
				File.WriteAllText("script.cs", "using System.Linq; namespace Essai { public static class Script { public static string Texte() { return string.Concat(new System.Collections.Generic.List&lt;string&gt; { \"a\", \"b\" }.Select(s => s.ToUpper())); } } }");
				Assert.AreEqual("AB", CompileString("script.cs", "references.txt", "Essai.Script", "Texte"));
				// Espaces autour des séparateurs et saut de ligne final
				File.WriteAllText("references.txt", "System.dll | System.Core.dll" + Environment.NewLine);
				Assert.AreEqual("AB", CompileString("script.cs", "references.txt", "Essai.Script", "Texte"));

				// Invalid source returns the error text instead of throwing, so only its prefix is
				// checked.
				File.WriteAllText("script.cs", "public class Script { erreur }");
				StringAssert.StartsWith(CompileString("script.cs", "references.txt", "Script", "Texte"), "Il y a eu des erreurs dans la compilation d'un script");
				File.Delete("script.cs");
				File.Delete("references.txt");
			}
		}
    }
}
