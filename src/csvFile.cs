/*
 * Keeps a text file's lines in a list, lets callers read comma-separated cells and edit lines by
 * index, and writes the whole list back on saveFile.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PF
{
    class csvFile
    {
        private string myFileName;
        private List<string> lines;
        public csvFile(string fileName, FileMode mode)
        {
            myFileName = fileName;
            // Only Open and CreateNew set up the list; Open loads an existing file and treats a
            // missing one as empty.
            if(mode == FileMode.Open)
            {
                if (File.Exists(fileName))
                {
                    lines = new List<string>(File.ReadAllLines(fileName));
                }
                else
                {
                    lines = new List<string>();
                }
            }
            else if (mode == FileMode.CreateNew)
            {
                lines = new List<string>();
            }
        }
        public void saveFile()
        {
            // CreateText creates or truncates the file, so lines removed from the list are gone
            // from disk after saving.
            using (StreamWriter sw = File.CreateText(myFileName))
            {
                foreach (string line in lines)
                {
                    sw.WriteLine(line);
                }
            }
        }
        public void clearCsvFile()
        {
            this.lines.Clear();
        }
        public int getCount()
        {
            return this.lines.Count;
        }
        public void setLineData(string lineStr, int lineNum)
        {
            // An index outside the current lines is ignored rather than added.
            if (0 <= lineNum && lineNum < this.lines.Count)
            {
                this.lines[lineNum] = lineStr;
            }
        }
        public void insertLineData(string lineStr, int lineNum)
        {
            // An index at or past the end appends, so inserting at 10 into a 3-line list adds a
            // fourth line.
            if (lineNum < this.lines.Count)
            {
                this.lines.Insert(lineNum, lineStr);                
            }
            else
            {
                this.lines.Add(lineStr);
            }
        }
        public void addLineData(string lineStr)
        {
            this.lines.Add(lineStr);
        }
        public String getCellData(int row, int column)
        {
            // Split does no quote handling: for the line "a,b", column 1 gives "b" and column 2
            // gives an empty string.
            String[] splited = this.lines[row].Split(',');
            if (splited.Length <= column)
                return "";
            return splited[column];
        }

    }
}
