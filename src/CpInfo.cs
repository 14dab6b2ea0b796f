/// <summary>
/// Plain record pairing a string key with an integer value.
/// </summary>
public class CpInfo {
    public string num;
    public int value;
}
