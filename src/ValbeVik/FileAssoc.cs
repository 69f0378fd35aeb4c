/*
 * Which program opens a file type: the user's choice in Explorer, else the type's own class, and
 * that class's open command. Answers the program's file name, or null when no program is set.
 */
using System.IO;
using Microsoft.Win32;

namespace ValbeVik
{
    public static class FileAssoc
    {
        public static string GetApplicationName(string extension)
        {
            string progId = Read(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + extension + @"\UserChoice", "ProgId")
                ?? Read(Registry.ClassesRoot, extension, null);
            string command = string.IsNullOrEmpty(progId) ? null : Read(Registry.ClassesRoot, progId + @"\shell\open\command", null);
            if (string.IsNullOrEmpty(command))
            {
                return null;
            }
            // The program is the quoted first part of the command, or the text before its first space.
            command = command.Trim();
            string program = command.StartsWith("\"") ? command.Substring(1, command.IndexOf('"', 1) - 1) : command.Split(' ')[0];
            return Path.GetFileName(program);
        }

        private static string Read(RegistryKey root, string subkey, string name)
        {
            using (RegistryKey key = root.OpenSubKey(subkey))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }
    }
}
