/*
 * Loads localized text from CSV-like text resources into one ID-to-word dictionary per language,
 * and returns words in the language chosen by a "currentLanguage" resource. Initialization first
 * picks the language, then clears the tables and reads each file in localizeFile. ReadText joins
 * lines that are split by line breaks inside fields, and parseLine splits each record and stores
 * its words. The object persists across scene loads, and GetString initializes on first use if
 * Start has not run yet.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text.RegularExpressions;

public class localizeManager : MonoBehaviour {

	int wordCount;
    /// <summary>
    /// Starts at 4, but each file's header row overwrites it with the number of languages that file
    /// holds.
    /// </summary>
    int languageCount = 4;

    private char splitCode = ',';
    //ダブルコーテーションの外のカンマだけで区切る
    private string splitPattern = ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)";

    [Serializable]
    public class LocalizeString {
        public string ID;
        public List<string> words = new List<string> ();
    }


    [Serializable]
    public enum LANGUAGE
    {
        JPN = 0,
        CHN,
        TWN,
        KOR,

        MAX,
    }

    public static string[] LANGUAGENAME = { "JPN", "CHN", "TWN" ,"KOR" };

    public List<string> localizeFile = new List<string> ();

    /// <summary>
    /// Static, so all instances share it; CHN stays selected when the language resource names no
    /// language.
    /// </summary>
    public static LANGUAGE currentLanguage = LANGUAGE.CHN;

    //Localizeテキストリストをインスペクタから設定しない場合は、初期化時に下記コードを実行
	public List<LocalizeString> localizeStringList = new List<LocalizeString> ();

    /// <summary>
    /// Indexed by the integer value of LANGUAGE; each entry maps a text ID to its word.
    /// </summary>
    public Dictionary<string, string>[] wordDic = new Dictionary<string, string>[(int)LANGUAGE.MAX];

    bool isInit = false;

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad (this.gameObject);
    }

    void Start ()
    {
        initLocalizeStringList();
	}

    void Update ()
    {
    }

    void DebugDisp(int index , string str)
    {
        Debug.Log(index.ToString() + "... = " + str);
    }

    void initLocalizeStringList()
    {
        TextAsset tx = Resources.Load("currentLanguage", typeof(TextAsset)) as TextAsset;
        StringReader textRead = new StringReader(tx.text);

        while(textRead.Peek() > -1){
            string retStr = textRead.ReadLine();
            // Every line is checked against every name, so the last match in the resource wins.
            for (int i = 0; i < (int)LANGUAGE.MAX; i++)
            {
                if (retStr.Contains(LANGUAGENAME[i]))
                {
                    currentLanguage = (LANGUAGE)i;
                    Debug.Log("Language : " + LANGUAGENAME[i]);
                }
            }
        };

        localizeStringList.Clear ();

        for (int i = 0; i < languageCount; ++i)
        {
            // Fresh dictionaries mean re-initializing drops every earlier entry.
            wordDic [i] = new Dictionary<string,string> ();
        }

        for (int i = 0; i < localizeFile.Count; ++i)
        {
            ReadText (localizeFile [i]);
        }

        isInit = true;
    }

    void parseLine(string line)
    {
        string[] splitLine = Regex.Split (line, splitPattern);

        LocalizeString ls = new LocalizeString ();
        ls.ID = GetStringFromSplitLine (splitLine, 0);

        //行番号は無視するので、そこを読み飛ばす。
        int index = 1;

        // Words sit at fields 1, 3, 5 and 7, so the fields between them and any past the last word
        // are skipped.
        for(int i = 0; i < languageCount; ++i)
        {
            string word = GetStringFromSplitLine (splitLine, index);
            ls.words.Add (word);

            // Dictionary.Add throws if the same ID appears twice in any loaded file.
            wordDic [i].Add (ls.ID, word);

            index += 2;
        }

        wordCount++;
        localizeStringList.Add (ls);
    }

    string GetStringFromSplitLine(string[] splitLine , int strIndex)
    {
        //splitLenghtが足らない・・・か入力されていない場合は(null)を返す。
        if (splitLine.Length <= strIndex)
        {
            // A missing field is still stored, as a marker with the record count; on the fourth
            // record (wordCount 3) it reads "(null)3".
            return "(null)" + wordCount.ToString ();
        }

        if (string.IsNullOrEmpty (splitLine [strIndex]) == true)
        {
            return "(null)" + wordCount.ToString ();
        }

        string word = splitLine [strIndex];
        //エクセル上の文字列に、カンマが入っている場合ダブルコーテーションが前後に入ってしまう仕様を何とかする。
        if(
            word.Contains ("\"")
        ) {
            // Only quotes at either end are removed; inner quotes stay.
            word = word.Trim (new char[] { '"' });
        }

        return word;
    }


    void ReadText(string fileName)
    {
        TextAsset tx = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        if (tx == null)
        {
            // A missing resource is skipped silently, and the other files still load.
            return;
        }
        
        StringReader textReader = new StringReader (tx.text);

        bool isFirstLine = true;
        while (textReader.Peek () > -1)
        {
            string lineStr = textReader.ReadLine ();

            //最初の行は読み飛ばす。その際、変数languageCountに言語数をセットする。
            if (isFirstLine)
            {
                isFirstLine = false;

                //カンマが何コあるか
                int splitCnt = Array.FindAll (lineStr.ToCharArray (), x => x == splitCode).Length;

                //1行前に書かれている言語数を取得
                languageCount = splitCnt / 2;

                continue;
            }



            //テキスト欄に改行（エンターキー入力）があった場合、パースエラーを起こしてしまうので再パースしております。
            int commaCnt = Regex.Matches (lineStr, splitPattern).Count;
            // Commas inside an unclosed quote don't match the pattern, so lines are appended until
            // the record's separator count is complete or the text runs out.
            while (commaCnt != languageCount * 2)
            {
                string nextLine = textReader.ReadLine();
                if (nextLine == null)
                {
                    break;
                }

                //改行を入れて次の行を付け加えます。
                lineStr += "\r\n";
                lineStr += nextLine;

                commaCnt = Regex.Matches (lineStr, splitPattern).Count;
            }


            parseLine (lineStr);
        }
    }

    public string GetString(string textID)
    {
        //GameObject.tag追加時にInitされないので、Init策。
        if (!isInit)
        {
            initLocalizeStringList ();
        }

        // Dictionary indexing throws KeyNotFoundException for an ID that no loaded file defines.
        return wordDic [(int)currentLanguage] [textID];
    }

}
