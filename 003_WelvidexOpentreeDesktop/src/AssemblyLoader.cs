/*
 * Locates an assembly by name, first among those already loaded into the current AppDomain and
 * then as a file next to the entry assembly. A name is tried with a .dll and then an .exe
 * extension. A name ending in "resources.dll" is also tried in a culture subfolder, named first by
 * the current culture's IETF tag and then by its two-letter ISO language code. A file that is
 * found is read into memory and loaded from its bytes, together with a matching .pdb file when
 * there is one. LoadAssembly returns null when nothing matches.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// This class handles loading assemblies from the directory of the entry assembly.
    /// 
    /// See: https://stackoverflow.com/questions/3304422/assembly-resolve-event-for-same-domain-no-matter-what
    /// </summary>
    internal static class AssemblyLoader
    {
        private static readonly string[] Extensions = new[]
        {
            ".dll",
            ".exe"
        };

        private const string PdbExtension = "pdb";

        /// <summary>
        /// Loads an assembly that is of the same directory structure
        /// as the given entry assembly.
        /// </summary>
        /// <param name="entryAssembly">The Entry assembly.</param>
        /// <param name="assemblyFullName">Name of the assembly.</param>
        /// <returns>An instance of the loaded assembly if sucessful, null otherwise.</returns>
        internal static Assembly LoadAssembly(Assembly entryAssembly, string assemblyFullName)
        {
            return LoadAssembly(entryAssembly, new AssemblyName(assemblyFullName));
        }

        /// <summary>
        /// Already loaded assemblies are matched on their simple name alone, using ordinal
        /// case-sensitive equality, so version, culture and public key token are ignored. The first
        /// match in GetAssemblies order wins. Only when none matches is the disk searched.
        /// </summary>
        internal static Assembly LoadAssembly(Assembly entryAssembly, AssemblyName assemblyName)
        {
            if (assemblyName == null)
            {
                throw new ArgumentNullException("assemblyName");
            }
            if (entryAssembly == null)
            {
                throw new ArgumentNullException("entryAssembly");
            }
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault((Assembly a) => a.GetName().Name.Equals(assemblyName.Name)) ?? LoadAssemblyFile(entryAssembly, assemblyName);
        }

        private static Assembly LoadAssemblyFile(Assembly entryAssembly, AssemblyName assemblyName)
        {
            // Assemblies loaded from bytes, as this class loads them, have an empty Location, so
            // the current directory serves as the search root in that case; a missing root
            // directory yields null.
            DirectoryInfo directoryInfo = new DirectoryInfo((!string.IsNullOrWhiteSpace(entryAssembly.Location)) ? Path.GetDirectoryName(entryAssembly.Location) : Environment.CurrentDirectory);
            if (!directoryInfo.Exists)
            {
                return null;
            }
            FileInfo fileInfo = FindAssemblyFile(assemblyName, directoryInfo);
            if (fileInfo == null)
            {
                return null;
            }
            // ChangeExtension swaps the extension and adds the dot, so "Foo.dll" gives "Foo.pdb".
            // When that file exists, its symbols are loaded alongside the image.
            string path = Path.ChangeExtension(fileInfo.FullName, PdbExtension);
            if (!File.Exists(path))
            {
                return AppDomain.CurrentDomain.Load(File.ReadAllBytes(fileInfo.FullName));
            }
            return AppDomain.CurrentDomain.Load(File.ReadAllBytes(fileInfo.FullName), File.ReadAllBytes(path));
        }

        private static FileInfo FindAssemblyFile(AssemblyName assemblyName, DirectoryInfo directory)
        {
            // Candidates are produced lazily and FirstOrDefault stops at the first hit, so the
            // .exe name is tried only when no .dll was found. Each candidate is looked for in the
            // root directory (case-insensitive), then in the IETF culture folder, then in the ISO
            // language folder.
            return Extensions.Select((string @extension) => ParseAssemblyFileName(assemblyName, @extension))
                .Select((string assemblyFileName) => directory.GetFiles().SingleOrDefault((FileInfo f) => f.Name.Equals(assemblyFileName, StringComparison.InvariantCultureIgnoreCase)) ?? FindIeftResourceFile(assemblyFileName, directory) ?? FindIsoResourceFile(assemblyFileName, directory))
                .Where((FileInfo f) => f != null)
                .FirstOrDefault();
        }
        
        private static FileInfo FindIeftResourceFile(string assemblyFileName, DirectoryInfo directory)
        {
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            // Only satellite resource assemblies are looked for in culture folders. For
            // "Foo.resources" under culture de-DE, "Foo.resources.dll" is tried in "<dir>\de-DE"
            // and then in "<dir>\de", while "Foo.resources.exe" never reaches these folders.
            if (!assemblyFileName.EndsWith("resources.dll", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return FindResourceFile(assemblyFileName, new DirectoryInfo(directory?.FullName + "\\" + CultureInfo.CurrentCulture.IetfLanguageTag));
        }

        private static FileInfo FindIsoResourceFile(string assemblyFileName, DirectoryInfo directory)
        {
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (!assemblyFileName.EndsWith("resources.dll", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return FindResourceFile(assemblyFileName, new DirectoryInfo(directory?.FullName + "\\" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName));
        }

        private static FileInfo FindResourceFile(string assemblyFileName, DirectoryInfo resourceDirectory)
        {
            if (!resourceDirectory.Exists)
            {
                return null;
            }
            return resourceDirectory.GetFiles().SingleOrDefault((FileInfo f) => f.Name.Equals(assemblyFileName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// The extension is appended unless the name already ends with it, ignoring case. For
        /// example, "Foo" becomes "Foo.dll" and "Foo.DLL" is kept as it is.
        /// </summary>
        private static string ParseAssemblyFileName(AssemblyName assemblyName, string fileExtension = ".dll")
        {
            if (!assemblyName.Name.EndsWith(fileExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                return assemblyName.Name + fileExtension;
            }
            return assemblyName.Name;
        }
    }
}
