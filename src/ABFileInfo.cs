/// <summary>
/// One filelist entry: the bundle's crc and size.
/// </summary>
public class ABFileInfo
{
    public long _crc;
    public int _size;
}
