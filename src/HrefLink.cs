/*
 * Holds a link's tag and its '$'-separated parameter string, kept split into parts, plus a tag
 * paired with a list of vertex indices.
 */
using System.Collections.Generic;

public class HrefLinkData
{
    private string _tag;
    private string _param;
    private string[] _parameters;

    public string tag
    {
        get { return _tag; }
        set { _tag = value; }
    }

    public string param
    {
        get { return _param; }
        set
        {
            _param = value;
            // Each assignment re-splits the string, so "a$b" gives {"a","b"}; assigning null
            // throws here.
            _parameters = _param.Split('$');
        }
    }

    public string[] parameters
    {
        get { return _parameters; }
        set { _parameters = value; }
    }
}

public class HrefLinkVertexData
{
    public string tag;
    public List<int> vertexList;
}
