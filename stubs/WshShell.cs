// Remplaçant de Windows Script Host (objet COM WshShell), absent hors Windows :
// CreateShortcut rend un raccourci dont Save écrit un fichier texte à l'emplacement FullName,
// avec la cible, la description et l'emplacement de l'icône.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string sCheminRaccourci)
        {
            return new WshShortcut(sCheminRaccourci);
        }

        private class WshShortcut : IWshShortcut
        {
            public WshShortcut(string sFullName) { FullName = sFullName; }

            public string FullName { get; private set; }
            public string TargetPath { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                File.WriteAllLines(FullName, new[] { "TargetPath=" + TargetPath, "Description=" + Description, "IconLocation=" + IconLocation });
            }
        }
    }
}
