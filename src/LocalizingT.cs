/// <summary>
/// One translation row per text index, with a field per language.
/// </summary>
public class LocalizingT
{
    public int index;
    public string kor;
    public string eng;
    public string ja;
    public string zh_TW;    // 번체
    public string zh_CN;    // 간체
    public string hi;   // 인도어
    public string ar;   // 아랍어
    public string ru;   // 러시아어
    public string de;   // 독어
    public string pl;   // 폴란드어
    public string fr;   // 프랑스어
}
