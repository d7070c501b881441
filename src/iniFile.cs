/*
 * Keeps an INI-style text file as an in-memory list of lines, loaded once by the constructor and
 * written back only by saveFile. Reads and writes go through getSectionArray and setSectionArray.
 * getSectionArray copies the lines between a "[section]" header and the next line starting with
 * '['. setSectionArray copies an edited list back over those same positions. Reading a missing key
 * or section also stores the default in the list, so a later saveFile writes it out.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PF
{
    class iniFile
    {
        private string myFileName;
        /// <summary>
        /// Each element is one line of the file without its line ending, including headers,
        /// key=value lines, blank lines and any other text, kept in file order.
        /// </summary>
        private List<string> lines;

        public iniFile(string fileName)
        {
            myFileName = fileName;
            if (File.Exists(fileName))
            {
                lines = new List<string>(File.ReadAllLines(fileName));
            }
            else
            {
                // A missing file is not an error: the folder is created so a later saveFile can
                // write there, and the list starts empty.
                string dirName = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(dirName) && !Directory.Exists(dirName))
                {
                    // ディレクトリを作る
                    Directory.CreateDirectory(dirName);
                }
                lines = new List<string>();
            }
        }

        public void saveFile()
        {
            // File.CreateText replaces any existing file, so the output is exactly the current
            // list, one line per element.
            using (StreamWriter sw = File.CreateText(myFileName))
            {
                foreach (string line in lines)
                {
                    //\nがgetで消えるので追加してる
                    sw.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Only the in-memory list is emptied; the file on disk is unchanged until saveFile
        /// overwrites it.
        /// </summary>
        public void clearIniFileData()
        {
            lines.Clear();
        }

        //[getIniFileValue(Int]
        //返り値:
        //成功時 : iniファイルに保存してある値
        //失敗時 : 0
        //
        //パラメータ、
        //in : セクション名
        //in : 取り出したい設定のKey名
        //in : keyが見つからなかった場合に使用する初期値を指定
        //
        //
        //[getIniFileValue]
        //返り値:
        //成功時 : iniファイルに保存してある値
        //失敗時 : defaultStr
        //
        //パラメータ、
        //in : セクション名
        //in : 取り出したい設定のKey名
        //in : keyが見つからなかった場合に使用する初期値を指定
        public int getIniFileValueInt(string section, string key, string defaultStr)
        {
            // This lookup may also write defaultStr into the list when the key is absent.
            string res = getIniFileValue(section, key, defaultStr);
            int r;
            if (int.TryParse(res, out r))
            {
                return r;
            }
            // If the stored text is not an integer, e.g. "abc", defaultStr is parsed instead, and
            // 0 is returned when that also fails; the stored text is left unchanged.
            if (int.TryParse(defaultStr, out r))
            {
                return r;
            }
            return 0;
        }
        public string getIniFileValue(string section, string key, string defaultStr)
        {
            //戻り値文字列
            string res = defaultStr;
            //値が見つかったかどうか
            bool setValueFlag = false;
            //テキストファイルからの取り出し行
            string[] lineStrBuff;
            if (lines == null)
            {
                return res;
            }

            //[section]を配列に取り出す
            List<string> sectionStrArray = getSectionArray(section);

            //section内にkeyがあるかをチェック
            if (sectionStrArray == null)
            {
                // An unknown section is appended to the end of the list, with key=defaultStr as
                // its first line.
                setIniFileValue(section, key, defaultStr);
                //デフォルトの内容を返す
                return res;
            }

            for (int i = 0; i < sectionStrArray.Count; i++)
            {
                // Only the text before the first '=' is compared, with no trimming, so the line
                // "name = x" does not match the key "name".
                lineStrBuff = sectionStrArray[i].Split('=');
                //keyがあるかチェック
                if (lineStrBuff[0] == key)
                {
                    //value部分を取得
                    if (lineStrBuff.Length < 2)
                    {

                        // A line that equals the key but has no '=' counts as not found, so the
                        // step below rewrites it as key=defaultStr.
                        res = defaultStr;
                        break;
                    }
                    //value側の=が含まれる場合の対策
                    res = "";
                    // Rejoins the pieces after the first '='; e.g. "url=a=b" splits into "url",
                    // "a", "b" and yields "a=b".
                    for (int j = 1; j < lineStrBuff.Length; j++)
                    {
                        res += lineStrBuff[j];
                        if (j + 1 != lineStrBuff.Length)
                        {
                            res += "=";
                        }
                    }
                    setValueFlag = true;
                    break;
                }
            }
            if (setValueFlag == false)
            {
                setIniFileValue(section, key, res);
            }
            return res;
        }
        public void setIniFileValue(string section, string key, string setStr)
        {
            //テキストファイルからの取り出し行
            string[] lineStrBuff;
            if (lines == null)
            {
                return;
            }
            //[section]を配列に取り出す
            List<string> sectionStrArray = getSectionArray(section);

            // A section that was just added has no lines, so the second lookup returns an empty
            // list and the key is then inserted below.
            if (sectionStrArray == null)
            {
                //iniファイル内のセクションが見つからなかったので新しく作成する
                addSection(section);

                //再度sectionを検索する
                sectionStrArray = getSectionArray(section);
            }

            for (int i = 0; i < sectionStrArray.Count; i++)
            {
                lineStrBuff = sectionStrArray[i].Split('=');
                //keyがあるかチェック
                if (lineStrBuff[0] == key)
                {
                    sectionStrArray[i] = lineStrBuff[0] + "=" + setStr;
                    //section[]配列にセットしたセクション情報をstrLines配列に戻す(Write)
                    setSectionArray(section, sectionStrArray);
                    return;
                }
            }
            //見つからなかった場合は新規に追加する。
            addSectionKeyValue(section, key, setStr);
            return;
        }


        //[setSectionArray]
        //返り値:　無
        //
        //パラメータ、
        //フォーマットを
        //string[] = 	"[section]"
        //が * 行数ぶん、続くような配列を渡す。
        //in : セクション名
        //in : 設定値保存先(strLines[ ]配列)
        private void setSectionArray(string section, List<string> secStr)
        {
            string secSearchStr;
            int i;
            // Like getSectionArray, this uses the first line that starts with the header, so the
            // list written back lines up with the one that was read.
            secSearchStr = "[" + section + "]";
            for (i = 0; i < lines.Count; i++)
            {
                //きっと、見つかるってことで、チェック省く
                if (lines[i].IndexOf(secSearchStr) == 0)
                {
                    //セクション名の次の行からループ
                    for (int j = 0; j < secStr.Count; j++)
                    {
                        // Overwrites in place, one line per element, so secStr must be exactly as
                        // long as the list getSectionArray returned.
                        lines[i + 1 + j] = secStr[j];
                    }
                    break;
                }
            }
        }
        //[addSectionKeyValue]
        //返り値:　無
        //in : セクション名
        //in : Key名
        //in : 設定値
        private void addSectionKeyValue(string section, string key, string value)
        {

            //追加位置を探しながら文字列を探す
            string secSearchStr = "[" + section + "]";
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].IndexOf(secSearchStr) == 0)
                {
                    // The new line goes right after the header, so newly added keys sit at the top
                    // of the section, with the latest first.
                    lines.Insert(i + 1, key + "=" + value);
                    break;
                }
            }
        }
        //[addSection]
        //返り値:　無
        //
        //パラメータ:
        //in : セクション名
        //
        //iniファイルに指定したセクションを追加する
        //追加場所はiniファイルの末尾になる
        private void addSection(string section)
        {
            lines.Add("[" + section + "]");
        }


        //[getSectionArray]
        //返り値:
        //成功 : (取り出したiniLine配列)
        //失敗 : null
        //
        //パラメータ、
        //in : セクション名
        //
        private List<string> getSectionArray(string section)
        {
            string secSearchStr;
            int i, j, k;  //j:行数  k:ループ回数制御用 
            int lineNum = 0;  //指定セクションの行数を格納

            List<string> res = null;

            // IndexOf(...) == 0 means the line starts with the header, so "[a]" also matches a
            // line such as "[a] ; note".
            secSearchStr = "[" + section + "]";

            //文字列検索
            for (i = 0; i < lines.Count; i++)
            {
                //対象文字列がみつかったら。
                if (lines[i].IndexOf(secSearchStr) == 0)
                {
                    //最後まで終わったか、次のセクションを見つける
                    for (j = i + 1; j < lines.Count; j++)
                    {
                        //[で始まっていたら次のセクションなので終了
                        if (lines[j].Length > 0 && lines[j][0] == '[')
                        {
                            // Only a line starting with '[' ends the section; blank lines and
                            // comment lines before it are counted as part of the section.
                            break;
                        }

                        //lineNumが次のセクションのサイズを収める適切なサイズになるまで行数を増やし続ける
                        lineNum++;
                    }
                    //取り出したデータの格納領域を確保

                    //lineNumの数だけ領域確保
                    res = new List<string>();

                    // Copies lineNum lines starting just after the header; setSectionArray later
                    // writes back to these same positions.
                    for (k = 0; k < lineNum; k++)
                    {
                        //取り出した行
                        res.Add(lines[i + k + 1]);
                    }
                    //見つかるはずだけど。一応
                    break;
                }
            }
            // null means no header was found, while a header with no lines under it yields an
            // empty list.
            return res;
        }
    }
}
