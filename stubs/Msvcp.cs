// Pieces of MSVC's C++ standard library runtime (msvcp) the module calls: _Lockit's locks, the
// facet and locale reference counts, std::exception's destructor and exception_ptr's copy. It
// replaces those library functions. Layouts (32-bit): a facet (and a locale's _Locimp) is +0 its
// vtable, +4 its reference count; std::exception is +0 vtable, +4 _Mywhat, +8 _Mydofree (byte);
// exception_ptr is +0 the exception record, +4 its reference-count block (+4 the use count).
internal partial class Module1
{
    // One reentrant lock per _Lockit kind, as MSVC's _MAX_LOCK critical sections; other kinds
    // lock nothing. Kind 0 is _LOCK_LOCALE.
    private static readonly object[] LockitLocks = { new object(), new object(), new object(), new object(), new object(), new object(), new object(), new object() };

    internal static void _Lockit_ctor(int _Kind)
    {
        if ((uint)_Kind < (uint)LockitLocks.Length)
        {
            System.Threading.Monitor.Enter(LockitLocks[_Kind]);
        }
    }

    internal static void _Lockit_dtor(int _Kind)
    {
        if ((uint)_Kind < (uint)LockitLocks.Length)
        {
            System.Threading.Monitor.Exit(LockitLocks[_Kind]);
        }
    }

    // _Fac_node's destructor, `delete _Facptr->_Decref()`: the count drops unless it is 0 or
    // uint.MaxValue (never freed), and a facet left at 0 is freed. Its virtual destructor can't be
    // called here, so it is freed with operator delete, as the files free their records.
    internal static unsafe void DestroyFacNode(std._Fac_node* c)
    {
        byte* facet = *(byte**)((nint)c + 4);
        _Lockit_ctor(0);
        try
        {
            uint* refs = (uint*)(facet + 4);
            if (*refs != 0 && *refs != uint.MaxValue)
            {
                --*refs;
            }
            if (*refs == 0)
            {
                delete(facet);
            }
        }
        finally
        {
            _Lockit_dtor(0);
        }
    }

    // The locale's _Locimp::_Incref (the count stops at uint.MaxValue).
    internal static unsafe void LocaleIncref(int _Ptr)
    {
        _Lockit_ctor(0);
        try
        {
            uint* refs = (uint*)(_Ptr + 4);
            if (*refs != uint.MaxValue)
            {
                ++*refs;
            }
        }
        finally
        {
            _Lockit_dtor(0);
        }
    }

    // std::exception's destructor: frees its message when it owns it.
    internal static unsafe void DestroyException(std.exception* c)
    {
        if (*((byte*)c + 8) != 0)
        {
            free(*(void**)((byte*)c + 4));
        }
        *(int*)((byte*)c + 4) = 0;
        *((byte*)c + 8) = 0;
    }

    // Copy-constructs an exception_ptr: both words, and one more use of the shared record.
    internal static unsafe void __ExceptionPtrCopy(void* _Dest, void* _Src)
    {
        *(int*)_Dest = *(int*)_Src;
        int rep = *(int*)((byte*)_Src + 4);
        *(int*)((byte*)_Dest + 4) = rep;
        if (rep != 0)
        {
            System.Threading.Interlocked.Increment(ref *(int*)(rep + 4));
        }
    }
}
