using System;
using System.Collections.Generic;
using System.IO;

namespace Calranex.Unity.Connection.RemotePortStatusMonitor
{
    /// <summary>
    /// Finds the text that a prompt file speaks, in PromptText.txt beside the program: one
    /// "FileName=Text" a line.
    /// </summary>
    public static class PromptTextLookup
    {
        private const string _PromptNameMarker = "Prompt Name - ";
        private static Dictionary<string, string> _PromptTexts;

        public static string strFetchPromptTextFromOutputLine(string strLine)
        {
            if (_PromptTexts == null)
            {
                var texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string strEntry in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PromptText.txt")))
                {
                    int iEquals = strEntry.IndexOf('=');
                    if (iEquals > 0)
                    {
                        texts[strEntry.Substring(0, iEquals).Trim()] = strEntry.Substring(iEquals + 1).Trim();
                    }
                }
                _PromptTexts = texts;
            }

            int iPos = strLine.IndexOf(_PromptNameMarker);
            if (iPos < 0)
            {
                return "no prompt name";
            }

            string strPath = strLine.Substring(iPos + _PromptNameMarker.Length).Trim().Split(' ', ',')[0];
            string strFile = strPath.Substring(strPath.LastIndexOf('/') + 1);
            string strText;
            return _PromptTexts.TryGetValue(strFile, out strText) ? strText : "unknown prompt " + strFile;
        }
    }
}
