// The dialog records. The files give only their sizes and that each owns something, so each
// gets the plainest layout that fits (strings are MSVC's 28-byte narrow string, vectors are
// 16 bytes: first, last, end of storage, allocator):
//   DemandResult (204): +0 string, +28 176 plain bytes.
//   NpcInfo (228):      +0 string, +28 200 plain bytes.
//   DialogAnswer (40):  +0 vector of demands, +16 vector of results (both DemandResult), +32
//                       8 plain bytes.
//   Dialog (60):        +0 vector of DialogAnswer, +16 string, +44 16 plain bytes.
//   OptionRecord (36, the option list's record): +0 4 plain bytes, +4 string, +32 4 plain
//                       bytes.
//   option list node (44): +0 next, +4 prev, +8 the record.
internal partial class Module1
{
    // A record that is a string at +0 followed by plain bytes up to size: copy-construct it.
    internal static unsafe void CopyStringRecord(byte* _Dest, byte* _Src, uint size)
    {
        StringAssign(StringConstruct((std.NarrowString*)_Dest), (std.NarrowString*)_Src, 0u, uint.MaxValue);
        memmove(_Dest + 28, _Src + 28, size - 28);
    }

    internal static unsafe void ConstructDemandResult(DemandResult* _Dest, DemandResult* _Src)
    {
        CopyStringRecord((byte*)_Dest, (byte*)_Src, 204u);
    }

    internal static unsafe void DestroyDemandResult(DemandResult* c)
    {
        StringTidy((std.NarrowString*)c);
    }

    internal static unsafe void ConstructNpcInfo(NpcInfo* _Dest, NpcInfo* _Src)
    {
        CopyStringRecord((byte*)_Dest, (byte*)_Src, 228u);
    }

    internal static unsafe void DestroyNpcInfo(NpcInfo* c)
    {
        StringTidy((std.NarrowString*)c);
    }

    internal static unsafe void DestroyDialog(Dialog* c)
    {
        DialogAnswer* first = *(DialogAnswer**)c;
        if (first != null)
        {
            DestroyDialogAnswers(first, *(DialogAnswer**)((int)c + 4), (std.DialogAnswerAllocator*)((int)c + 12));
            delete(first);
        }
        StringTidy((std.NarrowString*)((int)c + 16));
    }

    // Room for _Count more DemandResult records.
    internal static unsafe void DemandListReserve(std.DemandResultVector* c, uint _Count)
    {
        GrowRecords((byte*)c, _Count, 204u);
    }

    // Room for _Count more DialogAnswer records.
    internal static unsafe void AnswerListReserve(std.DialogAnswerVector* c, uint _Count)
    {
        GrowRecords((byte*)c, _Count, 40u);
    }

    /// <summary>
    /// As MSVC's vector, for DemandResult (size 204) or DialogAnswer (size 40) records: nothing
    /// while size + _Count fits the capacity, else the capacity grows by half (or to size +
    /// _Count if more), the records are copied into the new storage and the old ones destroyed
    /// and freed.
    /// </summary>
    internal static unsafe void GrowRecords(byte* c, uint _Count, uint size)
    {
        byte* first = *(byte**)c;
        uint count = (uint)(*(int*)(c + 4) - (int)first) / size;
        uint capacity = (uint)(*(int*)(c + 8) - (int)first) / size;
        if (count + _Count <= capacity)
        {
            return;
        }
        uint half = capacity >> 1;
        uint newCapacity = uint.MaxValue / size - half < capacity ? 0u : capacity + half;
        if (newCapacity < count + _Count)
        {
            newCapacity = count + _Count;
        }
        byte* storage = (byte*)@new(newCapacity * size);
        for (uint i = 0; i < count * size; i += size)
        {
            if (size == 204)
            {
                ConstructDemandResult((DemandResult*)(storage + i), (DemandResult*)(first + i));
            }
            else
            {
                ConstructDialogAnswer((int)(storage + i), (DialogAnswer*)(first + i));
            }
        }
        if (first != null)
        {
            if (size == 204)
            {
                DestroyDemandResults((DemandResult*)first, (DemandResult*)(first + count * size), null);
            }
            else
            {
                DestroyDialogAnswers((DialogAnswer*)first, (DialogAnswer*)(first + count * size), (std.DialogAnswerAllocator*)(c + 12));
            }
            delete(first);
        }
        *(int*)c = (int)storage;
        *(int*)(c + 4) = (int)(storage + count * size);
        *(int*)(c + 8) = (int)(storage + newCapacity * size);
    }

    internal static unsafe void ConstructDialogAnswer(std.DialogAnswerAllocator* _Alval, int _Pdest, int _Src)
    {
        ConstructDialogAnswer(_Pdest, (DialogAnswer*)_Src);
    }

    /// <summary>
    /// Copy-constructs a DialogAnswer at _Pdest (0 builds nothing): each vector of demands and
    /// results gets its own storage, as long as the source's records, holding copies of them.
    /// </summary>
    internal static unsafe void ConstructDialogAnswer(int _Pdest, DialogAnswer* _Src)
    {
        if (_Pdest == 0)
        {
            return;
        }
        for (int offset = 0; offset < 32; offset += 16)
        {
            byte* first = *(byte**)((int)_Src + offset);
            byte* last = *(byte**)((int)_Src + offset + 4);
            byte* storage = first == last ? null : (byte*)@new((uint)(last - first));
            for (int i = 0; i < last - first; i += 204)
            {
                ConstructDemandResult((DemandResult*)(storage + i), (DemandResult*)(first + i));
            }
            *(int*)(_Pdest + offset) = (int)storage;
            *(int*)(_Pdest + offset + 4) = (int)(storage + (last - first));
            *(int*)(_Pdest + offset + 8) = (int)(storage + (last - first));
        }
        memmove((void*)(_Pdest + 32), (byte*)_Src + 32, 8u);
    }

    /// <summary>
    /// Destroys each answer: the records of its two vectors, then their storage.
    /// </summary>
    internal static unsafe void DestroyDialogAnswers(DialogAnswer* _First, DialogAnswer* _Last, std.DialogAnswerAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First = (DialogAnswer*)((int)_First + 40))
        {
            for (int offset = 0; offset < 32; offset += 16)
            {
                DemandResult* first = *(DemandResult**)((int)_First + offset);
                if (first != null)
                {
                    DestroyDemandResults(first, *(DemandResult**)((int)_First + offset + 4), null);
                    delete(first);
                }
            }
        }
    }

    /// <summary>
    /// Copy-assigns NpcInfo records onto existing ones: the string by assignment, the rest as
    /// plain bytes.
    /// </summary>
    internal static unsafe NpcInfo* CopyNpcInfos(NpcInfo* _First, NpcInfo* _Last, NpcInfo* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First = (NpcInfo*)((int)_First + 228))
        {
            StringAssign((std.NarrowString*)_Dest, (std.NarrowString*)_First, 0u, uint.MaxValue);
            memmove((byte*)_Dest + 28, (byte*)_First + 28, 200u);
            _Dest = (NpcInfo*)((int)_Dest + 228);
        }
        return _Dest;
    }

    internal static unsafe NpcInfo* UninitializedCopyNpcInfos(NpcInfo* _First, NpcInfo* _Last, NpcInfo* _Dest, std.nz* _Al, int _Valtype, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First = (NpcInfo*)((int)_First + 228))
        {
            ConstructNpcInfo(_Dest, _First);
            _Dest = (NpcInfo*)((int)_Dest + 228);
        }
        return _Dest;
    }

    internal static unsafe std.NarrowString* UninitializedCopyStrings(std.StringVectorIterator _First, std.StringVectorIterator _Last, std.NarrowString* _Dest, std.StringAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        return UninitializedCopyStrings(_First._Ptr, _Last._Ptr, _Dest, _Al, tag);
    }

    // Copies strings 28 bytes apart into raw memory; returns the end of the target range.
    internal static unsafe std.NarrowString* UninitializedCopyStrings(std.NarrowString* _First, std.NarrowString* _Last, std.NarrowString* _Dest, std.StringAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First = (std.NarrowString*)((int)_First + 28))
        {
            StringAssign(StringConstruct(_Dest), _First, 0u, uint.MaxValue);
            _Dest = (std.NarrowString*)((int)_Dest + 28);
        }
        return _Dest;
    }

    // A list node with the record moved out of _Val; OptionListInsertNode links it.
    internal static unsafe void* OptionListBuyNode(std.OptionListContainer* c, std.OptionRecordRvalue* _Val)
    {
        byte* node = (byte*)@new(44u);
        ConstructOption(null, (std.OptionRecord*)(node + 8), _Val);
        return node;
    }

    // A list node with a copy of _Val; OptionListInsertNode links it.
    internal static unsafe void* OptionListBuyNode(std.OptionListContainer* c, std.OptionRecord* _Val)
    {
        byte* node = (byte*)@new(44u);
        ConstructOption(null, (std.OptionRecord*)(node + 8), _Val);
        return node;
    }

    /// <summary>
    /// Links _Newnode before _Where, counts it (size at +8) and returns an iterator to it.
    /// </summary>
    internal static unsafe void OptionListInsertNode(std.OptionList* c, std.OptionListIterator* result, std.OptionListConstIterator _Where, void* _Newnode)
    {
        int where = (int)_Where._Ptr;
        int prev = *(int*)(where + 4);
        *(int*)_Newnode = where;
        *(int*)((int)_Newnode + 4) = prev;
        *(int*)((int)c + 8) = *(int*)((int)c + 8) + 1;
        *(int*)(where + 4) = (int)_Newnode;
        *(int*)prev = (int)_Newnode;
        *(int*)result = (int)_Newnode;
    }

    internal static unsafe std.OptionListUncheckedIterator* IncrementIterator(std.OptionListUncheckedIterator* c)
    {
        *(int*)c = *(int*)(*(int*)c);
        return c;
    }

    // Move-constructs an option record: the string's text changes owner, _Src's is left empty.
    internal static unsafe void ConstructOption(std.OptionRecord* _Dest, std.OptionRecordRvalue* _Src)
    {
        *(int*)_Dest = *(int*)_Src;
        StringMoveAssign(StringConstruct((std.NarrowString*)((int)_Dest + 4)), (std.NarrowString*)((int)_Src + 4));
        *(int*)((int)_Dest + 32) = *(int*)((int)_Src + 32);
    }

    internal static unsafe void ConstructOption(std.OptionRecord* _Dest, std.OptionRecord* _Src)
    {
        *(int*)_Dest = *(int*)_Src;
        StringAssign(StringConstruct((std.NarrowString*)((int)_Dest + 4)), (std.NarrowString*)((int)_Src + 4), 0u, uint.MaxValue);
        *(int*)((int)_Dest + 32) = *(int*)((int)_Src + 32);
    }
}
