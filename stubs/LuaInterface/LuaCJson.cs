// Stand-in for lua-cjson as tolua opens it (LuaClient.OpenCJson): a global `cjson` table with encode
// and decode, on System.Text.Json. A table with an array part encodes as a JSON array, else as an object.
using System;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using KeraLua;

namespace LuaInterface
{
    internal static class LuaCJson
    {
        internal static void Open(LuaState state)
        {
            state.BeginModule(null);
            state.BeginModule("cjson");
            state.RegFunction("encode", Encode);
            state.RegFunction("decode", Decode);
            state.EndModule();
            state.EndModule();
            state.DoString("package.loaded.cjson = cjson");
        }

        private static int Encode(IntPtr L)
        {
            ToLua.CheckArgsCount(L, 1);
            MemoryStream stream = new MemoryStream();
            // Relaxed escaping leaves '/' unescaped, while real lua-cjson writes it as \/.
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Write(LuaDLL.Get(L), 1, writer);
            }
            LuaDLL.Get(L).PushBuffer(stream.ToArray());
            return 1;
        }

        private static void Write(Lua l, int idx, Utf8JsonWriter writer)
        {
            l.CheckStack(3);
            switch (l.Type(idx))
            {
                case LuaType.Nil:
                    writer.WriteNullValue();
                    break;
                case LuaType.Boolean:
                    writer.WriteBooleanValue(l.ToBoolean(idx));
                    break;
                case LuaType.Number:
                    if (l.IsInteger(idx))
                    {
                        writer.WriteNumberValue(l.ToInteger(idx));
                    }
                    else
                    {
                        writer.WriteNumberValue(l.ToNumber(idx));
                    }
                    break;
                case LuaType.String:
                    // The bytes are decoded as UTF-8, so invalid sequences become U+FFFD, while
                    // real lua-cjson copies them unchanged.
                    writer.WriteStringValue(LuaDLL.ToStr(l, idx));
                    break;
                case LuaType.Table:
                    // A table with a nonempty array part encodes as an array of t[1..#t] alone, so
                    // its other keys are dropped; real lua-cjson writes such a table as an object
                    // with its number keys as strings.
                    int n = l.RawLen(idx);
                    if (n > 0)
                    {
                        writer.WriteStartArray();
                        for (int i = 1; i <= n; i++)
                        {
                            l.RawGetInteger(idx, i);
                            Write(l, l.GetTop(), writer);
                            l.Pop(1);
                        }
                        writer.WriteEndArray();
                        break;
                    }
                    writer.WriteStartObject();
                    l.PushNil();
                    while (l.Next(idx))
                    {
                        // A number key is read without converting it on the stack, which would upset Next.
                        writer.WritePropertyName(LuaType.String == l.Type(-2) ? LuaDLL.ToStr(l, -2)
                            : l.IsInteger(-2) ? l.ToInteger(-2).ToString() : l.ToNumber(-2).ToString(CultureInfo.InvariantCulture));
                        Write(l, l.GetTop(), writer);
                        l.Pop(1);
                    }
                    writer.WriteEndObject();
                    break;
                default:
                    throw new LuaException("Cannot serialise " + l.TypeName(idx) + ": type not supported");
            }
        }

        private static int Decode(IntPtr L)
        {
            ToLua.CheckArgsCount(L, 1);
            using (JsonDocument doc = JsonDocument.Parse(ToLua.CheckString(L, 1)))
            {
                Push(LuaDLL.Get(L), doc.RootElement);
            }
            return 1;
        }

        private static void Push(Lua l, JsonElement e)
        {
            l.CheckStack(3);
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    l.NewTable();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        LuaDLL.lua_pushstring(l.Handle, p.Name);
                        Push(l, p.Value);
                        l.RawSet(-3);
                    }
                    break;
                case JsonValueKind.Array:
                    l.NewTable();
                    int i = 0;
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        Push(l, item);
                        l.RawSetInteger(-2, ++i);
                    }
                    break;
                case JsonValueKind.String:
                    LuaDLL.lua_pushstring(l.Handle, e.GetString());
                    break;
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n))
                    {
                        l.PushInteger(n);
                    }
                    else
                    {
                        l.PushNumber(e.GetDouble());
                    }
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    l.PushBoolean(e.GetBoolean());
                    break;
                // JSON null decodes to nil here, so the key is absent from its table; real
                // lua-cjson gives the cjson.null sentinel instead.
                default:
                    l.PushNil();
                    break;
            }
        }
    }
}
