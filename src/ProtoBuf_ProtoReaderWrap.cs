/// <summary>
/// Exposes ProtoBuf.ProtoReader to Lua scripts through ToLua. Register declares the class in a Lua
/// state and binds each Lua-visible name to one private static callback below, along with five
/// read-only properties and the read-write InternStrings. Each callback reads its arguments from
/// the Lua stack, converts them to CLR values, calls the matching ProtoReader member, pushes any
/// results and returns how many values it pushed. Each callback also catches every exception and
/// hands it to toluaL_exception, which turns it into a Lua error. The callbacks keep no state of
/// their own: a reader made by New or NewDefaultProtoReader is passed back in as an argument on
/// every later call.
/// </summary>
public class ProtoBuf_ProtoReaderWrap
{
	/// <summary>
	/// Everything registered between BeginClass and EndClass attaches to ProtoReader's Lua class
	/// table, so any new RegFunction or RegVar call has to stay inside that pair.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Declares ProtoReader to Lua with object given as its base type.
		L.BeginClass(typeof(ProtoBuf.ProtoReader), typeof(object), null);
		// Static and instance members are registered the same way. The Lua caller supplies the
		// reader explicitly, and where it goes in the argument list depends on each callback:
		// first for instance methods, and sometimes last or second for static helpers.
		L.RegFunction("NewDefaultProtoReader", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.NewDefaultProtoReader));
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.Reset));
		L.RegFunction("Dispose", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.Dispose));
		L.RegFunction("ReadUInt32", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadUInt32));
		L.RegFunction("ReadInt16", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadInt16));
		L.RegFunction("ReadUInt16", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadUInt16));
		L.RegFunction("ReadByte", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadByte));
		L.RegFunction("ReadSByte", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadSByte));
		L.RegFunction("ReadInt32", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadInt32));
		L.RegFunction("ReadInt64", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadInt64));
		L.RegFunction("getEncoding", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.getEncoding));
		L.RegFunction("ReadBytes", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadBytes));
		L.RegFunction("ReadString", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadString));
		L.RegFunction("ThrowEnumException", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ThrowEnumException));
		L.RegFunction("ReadDouble", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadDouble));
		L.RegFunction("ReadObject", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadObject));
		L.RegFunction("EndSubItem", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.EndSubItem));
		L.RegFunction("StartSubItem", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.StartSubItem));
		L.RegFunction("ReadFieldHeader", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadFieldHeader));
		L.RegFunction("TryReadFieldHeader", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.TryReadFieldHeader));
		L.RegFunction("Hint", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.Hint));
		L.RegFunction("Assert", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.Assert));
		L.RegFunction("SkipField", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.SkipField));
		L.RegFunction("ReadUInt64", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadUInt64));
		L.RegFunction("ReadSingle", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadSingle));
		L.RegFunction("ReadBoolean", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadBoolean));
		L.RegFunction("AppendBytes", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.AppendBytes));
		L.RegFunction("ReadLengthPrefix", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadLengthPrefix));
		L.RegFunction("DirectReadLittleEndianInt32", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.DirectReadLittleEndianInt32));
		L.RegFunction("DirectReadBigEndianInt32", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.DirectReadBigEndianInt32));
		L.RegFunction("DirectReadVarintInt32", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.DirectReadVarintInt32));
		L.RegFunction("DirectReadBytes", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.DirectReadBytes));
		L.RegFunction("DirectReadString", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.DirectReadString));
		L.RegFunction("AppendExtensionData", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.AppendExtensionData));
		L.RegFunction("HasSubValue", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.HasSubValue));
		L.RegFunction("NoteObject", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.NoteObject));
		L.RegFunction("ReadType", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.ReadType));
		// "New" is the Lua-side constructor name and dispatches to the overload selector
		// _CreateProtoBuf_ProtoReader.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap._CreateProtoBuf_ProtoReader));
		// __tostring is a metamethod, so tostring(reader) in Lua goes through ToLua's shared
		// op_ToString instead of a callback in this class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Passing null as the setter makes the property read-only from Lua; of the six properties
		// here, only InternStrings gets a setter.
		L.RegVar("FieldNumber", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.get_FieldNumber), null);
		L.RegVar("WireType", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.get_WireType), null);
		// InternStrings is the only property with both a getter and a setter, so Lua can switch it
		// on or off on a live reader.
		L.RegVar("InternStrings", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.get_InternStrings), new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.set_InternStrings));
		L.RegVar("Context", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.get_Context), null);
		L.RegVar("Position", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.get_Position), null);
		L.RegVar("Model", new LuaInterface.LuaCSFunction(ProtoBuf_ProtoReaderWrap.get_Model), null);
		// Closes the class scope opened by BeginClass; registrations after this line would no
		// longer belong to ProtoReader.
		L.EndClass();
	}
	/// <summary>
	/// Chooses a ProtoReader constructor by argument count. Three arguments give (stream, model,
	/// context) and four add an int after them. Any other count raises a Lua error. On success it
	/// leaves exactly one value, the new reader, on the stack and returns 1. The
	/// MonoPInvokeCallback attribute lets native Lua call this static method on ahead-of-time
	/// compiled runtimes.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateProtoBuf_ProtoReader(System.IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop returns the number of arguments the Lua caller passed, which is what the
			// branches below dispatch on.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// The three-argument branch does no up-front CheckTypes test. It relies on each
			// CheckObject call to reject an argument of the wrong type.
			if (count == 3)
			{
				System.IO.Stream arg0 = (System.IO.Stream)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.IO.Stream));
				ProtoBuf.Meta.TypeModel arg1 = (ProtoBuf.Meta.TypeModel)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.Meta.TypeModel));
				ProtoBuf.SerializationContext arg2 = (ProtoBuf.SerializationContext)LuaInterface.ToLua.CheckObject(L, 3, typeof(ProtoBuf.SerializationContext));
				ProtoBuf.ProtoReader o = new ProtoBuf.ProtoReader(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.IO.Stream), typeof(ProtoBuf.Meta.TypeModel), typeof(ProtoBuf.SerializationContext), typeof(int)))
			{
				System.IO.Stream arg0 = (System.IO.Stream)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.IO.Stream));
				ProtoBuf.Meta.TypeModel arg1 = (ProtoBuf.Meta.TypeModel)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.Meta.TypeModel));
				ProtoBuf.SerializationContext arg2 = (ProtoBuf.SerializationContext)LuaInterface.ToLua.CheckObject(L, 3, typeof(ProtoBuf.SerializationContext));
				// luaL_checknumber yields a double, and the cast truncates it toward zero, so
				// passing 2.9 from Lua reaches the constructor as 2.
				int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				ProtoBuf.ProtoReader o = new ProtoBuf.ProtoReader(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				// Reached for counts such as 2 or 5, or for four arguments whose types fail
				// CheckTypes.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ProtoBuf.ProtoReader.New");
			}
		}
		catch (System.Exception e)
		{
			// Converts the caught exception into a Lua error. Passing null as the message leaves
			// the text to toluaL_exception instead of substituting a custom one.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes one stream argument and calls the static factory, which needs no model or context from
	/// Lua. Returns the new reader as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int NewDefaultProtoReader(System.IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount raises a Lua error when the count differs, so calling this with zero
			// or two arguments never reaches the factory.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.IO.Stream arg0 = (System.IO.Stream)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.IO.Stream));
			ProtoBuf.ProtoReader o = ProtoBuf.ProtoReader.NewDefaultProtoReader(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes the reader as its only argument and pushes nothing, so the Lua call returns no values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Reset(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			protoReader.Reset();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Pushes nothing. The reader object still exists in Lua afterwards, so a script can keep
	/// calling methods on it after this call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Dispose(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			protoReader.Dispose();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Reads a uint and pushes it with lua_pushnumber as a double. This loses nothing, because
	/// every uint up to 4294967295 fits exactly in a double's 53-bit mantissa.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadUInt32(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			uint i = protoReader.ReadUInt32();
			LuaInterface.LuaDLL.lua_pushnumber(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Widens the short to a double before pushing, so -5 arrives in Lua as -5.0 in a number-only
	/// Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadInt16(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			short i = protoReader.ReadInt16();
			LuaInterface.LuaDLL.lua_pushnumber(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Same pattern as ReadInt16, for ushort values 0 through 65535.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadUInt16(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			ushort i = protoReader.ReadUInt16();
			LuaInterface.LuaDLL.lua_pushnumber(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Pushes the byte as a Lua number in the range 0 to 255.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadByte(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			byte i = protoReader.ReadByte();
			LuaInterface.LuaDLL.lua_pushnumber(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Pushes the sbyte as a Lua number. The sign is kept, so a value of -1 arrives as -1, not 255.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadSByte(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			sbyte i = protoReader.ReadSByte();
			LuaInterface.LuaDLL.lua_pushnumber(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Uses lua_pushinteger rather than lua_pushnumber, unlike the narrower readers above.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadInt32(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			int i = protoReader.ReadInt32();
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Uses tolua_pushint64 because a long above 2^53 would lose precision as a double. For
	/// example, 2^53 + 1 would round to 2^53.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadInt64(System.IntPtr L)
	{
		int result;
		try
		{
			// Only the reader is taken from the stack; the value comes from the reader's current
			// position.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			long num = protoReader.ReadInt64();
			LuaInterface.LuaDLL.tolua_pushint64(L, num);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// A static call that takes no arguments at all, not even a reader. CheckArgsCount(L, 0) raises
	/// if a Lua caller uses the colon syntax on a reader instance.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getEncoding(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The returned UTF8Encoding is pushed as a wrapped CLR object, not as a Lua value.
			System.Text.UTF8Encoding encoding = ProtoBuf.ProtoReader.getEncoding();
			LuaInterface.ToLua.PushObject(L, encoding);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Returns the byte array through the generic ToLua.Push overload for byte arrays.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadBytes(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			byte[] arr = protoReader.ReadBytes();
			LuaInterface.ToLua.Push(L, arr);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// The result is pushed with lua_pushstring.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadString(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			string o = protoReader.ReadString();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes the reader, a System.Type and an int. It pushes no results, so control comes back to
	/// Lua normally only if ThrowEnumException returns; any exception it raises becomes a Lua error
	/// through the catch below.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ThrowEnumException(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			System.Type objType = (System.Type)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Type));
			// The Lua number is truncated toward zero into the int value; a fractional argument
			// like 3.7 reaches the call as 3.
			int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			protoReader.ThrowEnumException(objType, value);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// The double is pushed unchanged. There is no conversion step, unlike the integer readers.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadDouble(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			double d = protoReader.ReadDouble();
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Wraps a static method whose parameters put the reader last: (value, key, reader). A Lua call
	/// has to pass them in that same order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadObject(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// ToVarObject converts whatever Lua value sits at slot 1 without a type check, because
			// the parameter is typed object.
			object obj = LuaInterface.ToLua.ToVarObject(L, 1);
			// The key is truncated from a Lua number into an int.
			int key = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			ProtoBuf.ProtoReader r = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 3, typeof(ProtoBuf.ProtoReader));
			object o = ProtoBuf.ProtoReader.ReadObject(obj, key, r);
			// The result is pushed through the general object overload of ToLua.Push, whatever its
			// runtime type.
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes the token first and the reader second, mirroring the static method's parameter order.
	/// The token is the one StartSubItem pushed for the same reader, so a script calls StartSubItem
	/// before the matching EndSubItem.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int EndSubItem(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The token is read back with CheckObject as a SubItemToken, so a value of any other
			// type at slot 1 raises a Lua error before EndSubItem runs.
			ProtoBuf.SubItemToken token = (ProtoBuf.SubItemToken)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.SubItemToken));
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.ProtoReader));
			ProtoBuf.ProtoReader.EndSubItem(token, protoReader);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Static on the CLR side but takes only the reader. It returns the SubItemToken that a later
	/// EndSubItem call on the same reader needs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StartSubItem(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(protoReader);
			// PushValue is used because SubItemToken is pushed as a value type, not through
			// PushObject like the reader.
			LuaInterface.ToLua.PushValue(L, token);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Pushes the field number from ReadFieldHeader as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadFieldHeader(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			int i = protoReader.ReadFieldHeader();
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes the reader and the field number to try. The field number is truncated from a Lua
	/// number, and the result comes back as a Lua boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int TryReadFieldHeader(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			int field = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool b = protoReader.TryReadFieldHeader(field);
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes the reader and a WireType. Pushes nothing; the call only affects the reader's own
	/// state.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Hint(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			// The wire type is fetched with CheckObject as a WireType object, not read as a raw
			// Lua number, so the value passed has to be of that type.
			ProtoBuf.WireType wireType = (ProtoBuf.WireType)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.WireType));
			protoReader.Hint(wireType);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Same argument shape as Hint: reader first, WireType second. It pushes nothing, so a failed
	/// check surfaces to Lua only as an error raised through the catch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Assert(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			ProtoBuf.WireType wireType = (ProtoBuf.WireType)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.WireType));
			protoReader.Assert(wireType);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes the reader alone and pushes nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SkipField(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			protoReader.SkipField();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// tolua_pushuint64 keeps all 64 bits. A double would round values above 2^53, for example
	/// 18446744073709551615.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadUInt64(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			ulong num = protoReader.ReadUInt64();
			LuaInterface.LuaDLL.tolua_pushuint64(L, num);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// The float is widened to double when pushed. Widening is exact, so the Lua value equals the
	/// stored float bit for bit.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadSingle(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			float o = protoReader.ReadSingle();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Pushed as a Lua boolean, so scripts get true or false rather than 1 or 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadBoolean(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			bool b = protoReader.ReadBoolean();
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Static helper with the existing byte buffer first and the reader second. It returns the
	/// array produced by AppendBytes as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AppendBytes(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckByteBuffer raises a Lua error if slot 1 cannot be read as a byte buffer.
			byte[] value = LuaInterface.ToLua.CheckByteBuffer(L, 1);
			ProtoBuf.ProtoReader r = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.ProtoReader));
			byte[] arr = ProtoBuf.ProtoReader.AppendBytes(value, r);
			LuaInterface.ToLua.Push(L, arr);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Dispatches between two ReadLengthPrefix overloads by argument count. The trailing
	/// LuaOut&lt;int&gt; arguments are only placeholders that select the overload; their contents
	/// are never read. The out values are returned as extra Lua results instead: four arguments
	/// return (length, fieldNumber), and five return (length, fieldNumber, bytesRead).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadLengthPrefix(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// CheckTypes validates all four slots up front. That is why the branch body can use
			// the unchecked ToObject and lua_toboolean.
			if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.IO.Stream), typeof(bool), typeof(ProtoBuf.PrefixStyle), typeof(LuaInterface.LuaOut<int>)))
			{
				System.IO.Stream source = (System.IO.Stream)LuaInterface.ToLua.ToObject(L, 1);
				// lua_toboolean follows Lua truthiness, so any value other than nil or false
				// counts as true here.
				bool expectHeader = LuaInterface.LuaDLL.lua_toboolean(L, 2);
				ProtoBuf.PrefixStyle style = (ProtoBuf.PrefixStyle)LuaInterface.ToLua.ToObject(L, 3);
				int fieldNumber;
				int length = ProtoBuf.ProtoReader.ReadLengthPrefix(source, expectHeader, style, out fieldNumber);
				// Push order sets the Lua return order: the length comes first, then the field
				// number from the out parameter.
				LuaInterface.LuaDLL.lua_pushinteger(L, length);
				LuaInterface.LuaDLL.lua_pushinteger(L, fieldNumber);
				result = 2;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.IO.Stream), typeof(bool), typeof(ProtoBuf.PrefixStyle), typeof(LuaInterface.LuaOut<int>), typeof(LuaInterface.LuaOut<int>)))
			{
				System.IO.Stream source = (System.IO.Stream)LuaInterface.ToLua.ToObject(L, 1);
				bool expectHeader = LuaInterface.LuaDLL.lua_toboolean(L, 2);
				ProtoBuf.PrefixStyle style = (ProtoBuf.PrefixStyle)LuaInterface.ToLua.ToObject(L, 3);
				int fieldNumber;
				int bytesRead;
				int length = ProtoBuf.ProtoReader.ReadLengthPrefix(source, expectHeader, style, out fieldNumber, out bytesRead);
				LuaInterface.LuaDLL.lua_pushinteger(L, length);
				LuaInterface.LuaDLL.lua_pushinteger(L, fieldNumber);
				LuaInterface.LuaDLL.lua_pushinteger(L, bytesRead);
				// Three values were pushed, so three are returned: length, fieldNumber, bytesRead.
				result = 3;
			}
			else
			{
				// Raised for any count other than 4 or 5, or when the types do not match either
				// signature.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: ProtoBuf.ProtoReader.ReadLengthPrefix");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Static stream helper: it takes a Stream, not a reader, and returns the int as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DirectReadLittleEndianInt32(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.IO.Stream stream = (System.IO.Stream)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.IO.Stream));
			int i = ProtoBuf.ProtoReader.DirectReadLittleEndianInt32(stream);
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Same shape as the little-endian variant; only the byte order of the static call differs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DirectReadBigEndianInt32(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.IO.Stream stream = (System.IO.Stream)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.IO.Stream));
			int i = ProtoBuf.ProtoReader.DirectReadBigEndianInt32(stream);
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes a Stream, not a reader. Pushes the decoded int as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DirectReadVarintInt32(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.IO.Stream stream = (System.IO.Stream)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.IO.Stream));
			int i = ProtoBuf.ProtoReader.DirectReadVarintInt32(stream);
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Dispatches between two DirectReadBytes overloads by count. (stream, count) returns a new
	/// byte array. (stream, buffer, offset, count) writes into the supplied buffer and returns
	/// nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DirectReadBytes(System.IntPtr L)
	{
		int result;
		try
		{
			int argCount = LuaInterface.LuaDLL.lua_gettop(L);
			if (argCount == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.IO.Stream), typeof(int)))
			{
				System.IO.Stream stream = (System.IO.Stream)LuaInterface.ToLua.ToObject(L, 1);
				// lua_tonumber is used without a check because CheckTypes already confirmed that
				// slot 2 is a number. The cast truncates, so 4.5 requests 4 bytes.
				int count = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				byte[] b = ProtoBuf.ProtoReader.DirectReadBytes(stream, count);
				LuaInterface.ToLua.Push(L, b);
				result = 1;
			}
			else if (argCount == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.IO.Stream), typeof(byte[]), typeof(int), typeof(int)))
			{
				System.IO.Stream stream = (System.IO.Stream)LuaInterface.ToLua.ToObject(L, 1);
				// Unlike the other slots in this branch, the buffer still goes through
				// CheckByteBuffer rather than a plain conversion.
				byte[] buffer = LuaInterface.ToLua.CheckByteBuffer(L, 2);
				int offset = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				int count = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				ProtoBuf.ProtoReader.DirectReadBytes(stream, buffer, offset, count);
				// Returns 0 because the bytes land only in the buffer passed in; no result is
				// pushed to Lua.
				result = 0;
			}
			else
			{
				// Raised for argument counts other than 2 or 4, or types that fit neither
				// signature.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: ProtoBuf.ProtoReader.DirectReadBytes");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes a Stream and a length, not a reader. The length is truncated from a Lua number before
	/// the string is read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DirectReadString(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.IO.Stream stream = (System.IO.Stream)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.IO.Stream));
			int length = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string o = ProtoBuf.ProtoReader.DirectReadString(stream, length);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes the reader first and the IExtensible target second. It pushes nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AppendExtensionData(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			ProtoBuf.IExtensible extensible = (ProtoBuf.IExtensible)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.IExtensible));
			protoReader.AppendExtensionData(extensible);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Static helper with the wire type first and the reader second, which is the reverse of Hint
	/// and Assert. Returns a Lua boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int HasSubValue(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ProtoBuf.WireType wireType = (ProtoBuf.WireType)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.WireType));
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.ProtoReader));
			bool b = ProtoBuf.ProtoReader.HasSubValue(wireType, protoReader);
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Static helper with the value first and the reader second. The value goes through
	/// ToVarObject, so any Lua value is accepted without a type check.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int NoteObject(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			object value = LuaInterface.ToLua.ToVarObject(L, 1);
			ProtoBuf.ProtoReader r = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 2, typeof(ProtoBuf.ProtoReader));
			ProtoBuf.ProtoReader.NoteObject(value, r);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Pushes the resulting System.Type through the general ToLua.Push path.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadType(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)LuaInterface.ToLua.CheckObject(L, 1, typeof(ProtoBuf.ProtoReader));
			System.Type value = protoReader.ReadType();
			LuaInterface.ToLua.Push(L, value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Property getter reached as reader.FieldNumber. Slot 1 is converted with ToObject and no type
	/// check. A nil object becomes a null reader, and reading the property then throws, which the
	/// catch reports as a nil-index error. An object of another type fails the cast instead, and
	/// that exception's own message is used.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FieldNumber(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)obj;
			int i = protoReader.FieldNumber;
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			// obj is null only when slot 1 was nil. That is the case where the nil-index message
			// is more useful than the NullReferenceException text.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index FieldNumber on a nil value" : e.Message);
		}
		return result;
	}
	/// <summary>
	/// Getter for WireType, following the same ToObject, cast and nil-message pattern as
	/// FieldNumber.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_WireType(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)obj;
			ProtoBuf.WireType wireType = protoReader.WireType;
			// The enum is boxed as object so that ToLua pushes it as an enum value rather
			// than a plain number. Scripts compare it against WireType values.
			LuaInterface.ToLua.Push(L, wireType);
			result = 1;
		}
		catch (System.Exception e)
		{
			// Same split as FieldNumber: the nil message when slot 1 was nil, otherwise the
			// exception's own message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index WireType on a nil value" : e.Message);
		}
		return result;
	}
	/// <summary>
	/// Getter for InternStrings, returned as a Lua boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_InternStrings(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)obj;
			bool internStrings = protoReader.InternStrings;
			LuaInterface.LuaDLL.lua_pushboolean(L, internStrings);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index InternStrings on a nil value" : e.Message);
		}
		return result;
	}
	/// <summary>
	/// Getter for Context. The SerializationContext is pushed as a wrapped object with PushObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Context(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)obj;
			ProtoBuf.SerializationContext context = protoReader.Context;
			LuaInterface.ToLua.PushObject(L, context);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Context on a nil value" : e.Message);
		}
		return result;
	}
	/// <summary>
	/// Getter for Position, pushed as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Position(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)obj;
			int position = protoReader.Position;
			LuaInterface.LuaDLL.lua_pushinteger(L, position);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Position on a nil value" : e.Message);
		}
		return result;
	}
	/// <summary>
	/// Getter for Model. The TypeModel is pushed as a wrapped object with PushObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Model(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)obj;
			ProtoBuf.Meta.TypeModel model = protoReader.Model;
			LuaInterface.ToLua.PushObject(L, model);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Model on a nil value" : e.Message);
		}
		return result;
	}
	/// <summary>
	/// Setter for InternStrings, reached by assigning reader.InternStrings in Lua. Slot 1 is the
	/// reader and slot 2 the new value. luaL_checkboolean raises unless slot 2 is a boolean, so
	/// assigning 1 or "true" fails. Returns 0 because an assignment yields no values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_InternStrings(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ProtoBuf.ProtoReader protoReader = (ProtoBuf.ProtoReader)obj;
			bool internStrings = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			protoReader.InternStrings = internStrings;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index InternStrings on a nil value" : e.Message);
		}
		return result;
	}
}
