/*
 * Checks iniFile's reads, defaults and write-back, and csvFile's row insertion and saving, on
 * files in a fresh folder.
 */
using System.IO;
using Xunit;

namespace PF.Tests
{
    /// <summary>The rules of iniFile and csvFile that the start, save and restore jobs rest on.</summary>
    public class FileClassTests
    {
        [Fact]
        public void IniFileWritesBackDefaultsOfMissingSectionsAndKeys()
        {
            // Neither the sub folder nor pf.ini exists yet. A missing key returns its default and
            // records it, so saveFile writes that key under a new section.
            string path = Path.Combine(Ui.NewFolder(), "sub", "pf.ini");
            iniFile ini = new iniFile(path);
            Assert.Equal("180", ini.getIniFileValue("setting", "interval_time", "180"));
            ini.saveFile();
            Assert.Equal(new[] { "[setting]", "interval_time=180" }, File.ReadAllLines(path));

            // A value keeps everything after the first '='. A non-numeric fwidth gives the default
            // 600 without changing its line, and the missing data_num is written back as the first
            // key under [setting].
            File.WriteAllLines(path, new[] { "[setting]", "url=http://a/?x=1&y=2", "fwidth=wide", "[other]", "kk=1", "k=v" });
            ini = new iniFile(path);
            Assert.Equal("http://a/?x=1&y=2", ini.getIniFileValue("setting", "url", ""));
            Assert.Equal(600, ini.getIniFileValueInt("setting", "fwidth", "600"));
            Assert.Equal("30", ini.getIniFileValue("setting", "data_num", "30"));
            // A key is matched whole: "kk" is not "k".
            Assert.Equal("v", ini.getIniFileValue("other", "k", ""));
            ini.setIniFileValue("other", "k", "w");
            ini.saveFile();
            Assert.Equal(new[] { "[setting]", "data_num=30", "url=http://a/?x=1&y=2", "fwidth=wide", "[other]", "kk=1", "k=w" },
                File.ReadAllLines(path));

            ini.clearIniFileData();
            ini.saveFile();
            Assert.Empty(File.ReadAllLines(path));
        }

        [Fact]
        public void CsvFileInsertsAppendsAndSaves()
        {
            string path = Path.Combine(Ui.NewFolder(), "t.csv");
            // Opening a missing file gives zero rows. Index 0 puts a row first, index 5, past the
            // end of two rows, appends it, and a column past the end of a row reads as empty.
            csvFile csv = new csvFile(path, FileMode.Open);
            Assert.Equal(0, csv.getCount());
            csv.insertLineData("b,2", 0);
            csv.insertLineData("a,1", 0);
            csv.insertLineData("c,3", 5);
            Assert.Equal("3", csv.getCellData(2, 1));
            Assert.Equal("", csv.getCellData(0, 2));
            csv.saveFile();
            Assert.Equal(new[] { "a,1", "b,2", "c,3" }, File.ReadAllLines(path));
            Assert.Equal(3, new csvFile(path, FileMode.Open).getCount());
        }
    }
}
