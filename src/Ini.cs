using M = DialogEditor.Module1;

// IniParser: +0 the text (from new[], freed by IniUnload through delete[]), +4 its length, the
// text followed by a NUL so IniText hands out a C string; +8 the cached section name (128 bytes),
// +136 the position after that section's header line (0: none), +156 a set of strings
// (IniStrings), 12 bytes: 168 bytes in all. A position is a byte offset into the text. Lines end
// in "\r\n" or "\n"; a section line is "[name]", a key line "key = value"; names match without
// regard to ASCII case.
internal partial class Module1
{
    private static unsafe uint IniLineEnd(sbyte* text, uint length, uint pos)
    {
        while (pos < length && text[pos] != '\n')
        {
            pos++;
        }
        return pos;
    }

    private static unsafe uint IniSkipBlanks(sbyte* text, uint end, uint pos)
    {
        while (pos < end && (text[pos] == ' ' || text[pos] == '\t'))
        {
            pos++;
        }
        return pos;
    }

    // Whether text[from, to), blanks and a '\r' at its end left out, is name.
    private static unsafe bool IniNameIs(sbyte* name, sbyte* text, uint from, uint to)
    {
        while (to > from && (text[to - 1] == ' ' || text[to - 1] == '\t' || text[to - 1] == '\r'))
        {
            to--;
        }
        return M.StringLength(name) == to - from && M.StringEqualsNIgnoreCase(name, text + from, to - from);
    }

    // Where the value at pos ends: at end, the line's end or the text's end, trailing blanks out.
    private static unsafe uint IniValueEnd(IniParser* c, uint pos, sbyte end)
    {
        sbyte* text = *(sbyte**)c;
        uint length = *(uint*)((byte*)c + 4);
        uint start = pos;
        while (pos < length && text[pos] != end && text[pos] != '\r' && text[pos] != '\n' && text[pos] != 0)
        {
            pos++;
        }
        uint from = pos;
        while (from > start && (text[from - 1] == ' ' || text[from - 1] == '\t'))
        {
            from--;
        }
        return from;
    }

    /// <summary>
    /// Finds the line "[app_name]", searching from the text's start (IniHasSection passes the cache
    /// slot, which holds an older position), and leaves *iter at the next line. A found section is
    /// cached at 8 and 136 for IniFindValue; a name too long for the 128 bytes clears the cache
    /// instead.
    /// </summary>
    internal static unsafe bool IniFindSection(IniParser* c, sbyte* app_name, uint* iter)
    {
        sbyte* text = *(sbyte**)c;
        uint length = *(uint*)((byte*)c + 4);
        for (uint pos = 0, next; pos < length; pos = next)
        {
            uint end = IniLineEnd(text, length, pos);
            next = end < length ? end + 1 : length;
            uint p = IniSkipBlanks(text, end, pos);
            if (p < end && text[p] == '[')
            {
                uint close = p + 1;
                while (close < end && text[close] != ']')
                {
                    close++;
                }
                if (close < end && IniNameIs(app_name, text, IniSkipBlanks(text, close, p + 1), close))
                {
                    *iter = next;
                    if (M.StringLength(app_name) < 128)
                    {
                        strcpy_s((sbyte*)((byte*)c + 8), 128, app_name);
                        *(uint*)((byte*)c + 136) = next;
                    }
                    else
                    {
                        *(sbyte*)((byte*)c + 8) = 0;
                        *(uint*)((byte*)c + 136) = 0;
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds "key_name = value" from *iter up to the next section line and leaves *iter at the
    /// value's first non-blank byte.
    /// </summary>
    internal static unsafe bool IniFindKey(IniParser* c, sbyte* key_name, uint* iter)
    {
        sbyte* text = *(sbyte**)c;
        uint length = *(uint*)((byte*)c + 4);
        for (uint pos = *iter, next; pos < length; pos = next)
        {
            uint end = IniLineEnd(text, length, pos);
            next = end < length ? end + 1 : length;
            uint p = IniSkipBlanks(text, end, pos);
            if (p < end && text[p] == '[')
            {
                return false;
            }
            uint equals = p;
            while (equals < end && text[equals] != '=')
            {
                equals++;
            }
            if (equals < end && IniNameIs(key_name, text, p, equals))
            {
                *iter = IniSkipBlanks(text, end, equals + 1);
                return true;
            }
        }
        return false;
    }

    internal static unsafe int IniGetInt(IniParser* c, sbyte* app_name, sbyte* key_name, int def_val)
    {
        uint iter;
        if (!IniFindValue(c, app_name, key_name, &iter))
        {
            return def_val;
        }
        // An empty value leaves iter at its line end, which atoi would skip as a blank.
        sbyte* value = *(sbyte**)c + iter;
        return *value == '\r' || *value == '\n' ? 0 : atoi(value);
    }

    /// <summary>
    /// Copies the value, up to end or the line's end, into ret_buf; a missing key copies def_val
    /// and fails.
    /// </summary>
    internal static unsafe bool IniGetString(IniParser* c, sbyte* app_name, sbyte* key_name, sbyte* def_val, sbyte* ret_buf, sbyte end)
    {
        uint iter;
        if (!IniFindValue(c, app_name, key_name, &iter))
        {
            strcpy_s(ret_buf, M.StringLength(def_val) + 1, def_val);
            return false;
        }
        uint count = IniValueEnd(c, iter, end) - iter;
        memmove(ret_buf, *(sbyte**)c + iter, count);
        ret_buf[count] = 0;
        return true;
    }

    private static unsafe sbyte* IniPut(sbyte* to, sbyte* from)
    {
        uint count = M.StringLength(from);
        memmove(to, from, count);
        return to + count;
    }

    // Replaces count bytes at pos with add in a new text; positions move, so the cache is cleared.
    private static unsafe void IniSplice(IniParser* c, uint pos, uint count, sbyte* add)
    {
        sbyte* text = *(sbyte**)c;
        uint length = *(uint*)((byte*)c + 4);
        uint addLength = M.StringLength(add);
        uint newLength = length - count + addLength;
        sbyte* result = (sbyte*)NewArray(newLength + 1);
        memmove(result, text, pos);
        memmove(result + pos, add, addLength);
        memmove(result + pos + addLength, text + pos + count, length - pos - count);
        result[newLength] = 0;
        if (text != null)
        {
            DeleteArray((byte*)text);
        }
        *(sbyte**)c = result;
        *(uint*)((byte*)c + 4) = newLength;
        *(sbyte*)((byte*)c + 8) = 0;
        *(uint*)((byte*)c + 136) = 0;
    }

    /// <summary>
    /// Sets the value: replaces it where the key is found, else adds "key=val" after the section's
    /// header line, else adds the section with the key at the text's end. Without a section the key
    /// goes to the text's start, before any section.
    /// </summary>
    internal static unsafe void IniSetString(IniParser* c, sbyte* app_name, sbyte* key_name, sbyte* val)
    {
        uint iter;
        if (IniFindValue(c, app_name, key_name, &iter))
        {
            IniSplice(c, iter, IniValueEnd(c, iter, 0) - iter, val);
            return;
        }
        uint length = *(uint*)((byte*)c + 4);
        uint size = (app_name != null ? M.StringLength(app_name) : 0) + M.StringLength(key_name) + M.StringLength(val) + 10;
        sbyte* add = (sbyte*)@new(size);
        sbyte* at = add;
        bool found = app_name != null && IniFindSection(c, app_name, &iter);
        if (app_name == null)
        {
            iter = 0;
        }
        else if (!found)
        {
            iter = length;
        }
        // A last line without its line end gets one before anything is added after it.
        if (iter == length && length > 0 && (*(sbyte**)c)[length - 1] != '\n')
        {
            *at++ = (sbyte)'\r';
            *at++ = (sbyte)'\n';
        }
        if (!found && app_name != null)
        {
            *at++ = (sbyte)'[';
            at = IniPut(at, app_name);
            *at++ = (sbyte)']';
            *at++ = (sbyte)'\r';
            *at++ = (sbyte)'\n';
        }
        at = IniPut(at, key_name);
        *at++ = (sbyte)'=';
        at = IniPut(at, val);
        *at++ = (sbyte)'\r';
        *at++ = (sbyte)'\n';
        *at = 0;
        IniSplice(c, iter, 0, add);
        delete(add);
    }
}
