using UnityEngine;

public static class JLang
{
    /// <summary>
    /// Korean when the system language is Korean, else English.
    /// </summary>
    public static bool isKo
    {
        get { return Application.systemLanguage == SystemLanguage.Korean; }
    }

    public static string Get(string _en, string _ko)
    {
        return isKo ? _ko : _en;
    }

    public static string ToStr(Data _data)
    {
        return Get(_data.en, _data.ko);
    }

    public static string ToStr(this float _f)
    {
        return _f.ToString("0.##");
    }

    [System.Serializable]
    public class Data
    {
        public string en;
        public string ko;
    }

    /// <summary>
    /// A longer text, such as a tip.
    /// </summary>
    [System.Serializable]
    public class LongData : Data
    {
    }
}
