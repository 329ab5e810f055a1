/*
 * Low-level helpers for the dialog code's native containers: they construct, copy, move, destroy
 * and free fixed-size records by walking raw pointers with byte strides (NpcInfo 228, DemandResult
 * 204, Dialog 60, DialogAnswer 40, strings 28). The copy-constructors share one pattern: construct
 * only into a non-null destination, and if construction throws, a finally block hands the
 * destination to delete. Strings keep their length at offset 16 and capacity at offset 20. The
 * first word is freed as a heap buffer only when capacity is 16 or more, and an emptied string is
 * reset to capacity 15, length 0 and a zero first byte. Growable lists hold begin, end and
 * capacity-end words at offsets 0, 4 and 8, and push-back reserves space before it constructs at
 * end.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Copy-constructs *_Src into _Pdest through ConstructNpcInfo and skips a null _Pdest. flag
	/// turns true only after the copy returns, so if ConstructNpcInfo throws, the finally block
	/// passes the destination to delete before the exception moves on.
	/// </summary>
	internal unsafe static void daz(std.nz* _Alval, NpcInfo* _Pdest, NpcInfo* _Src)
	{
		NpcInfo* ptr;
		ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				ConstructNpcInfo(_Pdest, _Src);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, ptr);
			}
		}
	}

	/// <summary>
	/// Returns its argument unchanged and reads no memory.
	/// </summary>
	internal unsafe static uint* dba(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// OptionListBuyNode first builds a node from the rvalue *_Val. OptionListInsertNode then
	/// places it at _Where and fills *result, which is returned so calls can chain.
	/// </summary>
	internal unsafe static std.OptionListIterator* OptionListInsert(std.OptionList* container, std.OptionListIterator* result, std.OptionListConstIterator _Where, std.OptionRecordRvalue* _Val)
	{
		OptionListInsertNode(container, result, _Where, OptionListBuyNode((std.OptionListContainer*)container, _Val));
		return result;
	}

	/// <summary>
	/// Same as the overload above, except the node is built from a plain OptionRecord, so the two
	/// differ only in which OptionListBuyNode overload runs.
	/// </summary>
	internal unsafe static std.OptionListIterator* OptionListInsert(std.OptionList* container, std.OptionListIterator* result, std.OptionListConstIterator _Where, std.OptionRecord* _Val)
	{
		OptionListInsertNode(container, result, _Where, OptionListBuyNode((std.OptionListContainer*)container, _Val));
		return result;
	}

	internal unsafe static int* dbd(int* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Stores *_Src into *_Pdest and skips a null _Pdest. The finally block hands the slot to
	/// delete only if the store did not complete.
	/// </summary>
	internal unsafe static void dbe(std.od* _Alval, int* _Pdest, int* _Src)
	{
		int* ptr;
		ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				*_Pdest = *_Src;
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Passes a default nonscalar tag, which selects the overload that copies record by record
	/// rather than the memmove paths this file uses for int and FOMsg* ranges.
	/// </summary>
	internal unsafe static NpcInfo* CopyNpcInfos(NpcInfo* _First, NpcInfo* _Last, NpcInfo* _Dest)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return CopyNpcInfos(_First, _Last, _Dest, tag);
	}

	internal unsafe static std.OptionRecord* dbg(std.OptionRecord* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Empties the string that starts 4 bytes into an OptionRecord. If the capacity word at +20 is
	/// 16 or more, the first word is taken as a heap pointer and freed. Capacity is then set to 15,
	/// the length at +16 to 0 and the first byte to 0. _Alval is not read.
	/// </summary>
	internal unsafe static void dbh(std.OptionRecordAllocator* _Alval, std.OptionRecord* _Pdest)
	{
		DialogOpt* obj = (DialogOpt*)((int)_Pdest + 4);
		DialogOpt* ptr = (DialogOpt*)((int)obj + 20);
		if (16u <= (uint)(*(int*)ptr))
		{
			delete((void*)(*(int*)obj));
		}
		*(int*)ptr = 15;
		*(int*)((int)obj + 16) = 0;
		*(sbyte*)obj = 0;
	}

	/// <summary>
	/// Returns the record's address reinterpreted as a pointer to its first word.
	/// </summary>
	internal unsafe static uint* dbi(std.OptionRecord* _Val)
	{
		return (uint*)_Val;
	}

	internal unsafe static DialogOpt* dbj(DialogOpt* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Walks [_First, _Last) in 204-byte steps and runs DestroyDemandResult on each record, without
	/// freeing memory or reading _Al. _Last must be a whole number of steps away, e.g. 612 bytes
	/// for three records, because the loop stops only on exact equality.
	/// </summary>
	internal unsafe static void DestroyDemandResults(DemandResult* _First, DemandResult* _Last, std.DemandResultAllocator* _Al)
	{
		DemandResult* ptr2;
		for (ptr2 = _First; ptr2 != _Last; ptr2 = (DemandResult*)((int)ptr2 + 204))
		{
			DestroyDemandResult(ptr2);
		}
	}

	/// <summary>
	/// Forwards to the tag overload with a nonscalar tag, so the answers are destroyed one by one.
	/// </summary>
	internal unsafe static void DestroyDialogAnswers(DialogAnswer* _First, DialogAnswer* _Last, std.DialogAnswerAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		DestroyDialogAnswers(_First, _Last, _Al, tag);
	}

	/// <summary>
	/// Dialog records are 60 bytes apart, and each is released by DestroyDialog.
	/// </summary>
	internal unsafe static void dbm(Dialog* _First, Dialog* _Last, std.nv* _Al)
	{
		Dialog* ptr2;
		for (ptr2 = _First; ptr2 != _Last; ptr2 = (Dialog*)((int)ptr2 + 60))
		{
			DestroyDialog(ptr2);
		}
	}

	/// <summary>
	/// Moves the pointers in [_First, _Last) to _Ptr with memmove, which tolerates overlapping
	/// ranges, and returns the address just past the last moved pointer. For a 12-byte span, 12
	/// &gt;&gt; 2 = 3 elements and 3 * 4 = 12 bytes, so the result is _Ptr + 12.
	/// </summary>
	internal unsafe static FOMsg** dbn(std.FOMsgVector* container, FOMsg** _First, FOMsg** _Last, FOMsg** _Ptr)
	{
		uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
		return (FOMsg**)((int)memmove(_Ptr, _First, num) + (int)num);
	}

	/// <summary>
	/// Has no body: the FOMsg* elements are left as they are and nothing is freed.
	/// </summary>
	internal unsafe static void dbo(FOMsg** _First, FOMsg** _Last, std.nx* _Al)
	{
	}

	/// <summary>
	/// Copies NpcInfo records into raw storage at _Ptr using the allocator that sits 12 bytes into
	/// the container, and returns what UninitializedCopyNpcInfos returns.
	/// </summary>
	internal unsafe static NpcInfo* dbp(std.NpcInfoVector* container, NpcInfo* _First, NpcInfo* _Last, NpcInfo* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return UninitializedCopyNpcInfos(_First, _Last, _Ptr, (std.nz*)((int)container + 12), 0, tag);
	}

	/// <summary>
	/// Runs DestroyNpcInfo on each record, stepping 228 bytes at a time. As with
	/// DestroyDemandResults, _Last must be reached by whole steps.
	/// </summary>
	internal unsafe static void DestroyNpcInfos(NpcInfo* _First, NpcInfo* _Last, std.nz* _Al)
	{
		NpcInfo* ptr2;
		for (ptr2 = _First; ptr2 != _Last; ptr2 = (NpcInfo*)((int)ptr2 + 228))
		{
			DestroyNpcInfo(ptr2);
		}
	}

	/// <summary>
	/// The int version of dbn: memmove of (count * 4) bytes, returning _Ptr plus that many bytes.
	/// </summary>
	internal unsafe static int* dbr(std.IntVector* container, int* _First, int* _Last, int* _Ptr)
	{
		uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
		return (int*)((int)memmove(_Ptr, _First, num) + (int)num);
	}

	/// <summary>
	/// Has no body: int ranges need no per-element teardown here.
	/// </summary>
	internal unsafe static void dbs(int* _First, int* _Last, std.od* _Al)
	{
	}

	internal unsafe static std.po* dbt(std.po* _Val)
	{
		return _Val;
	}

	internal unsafe static void dbu(std.oi* _Alval, std.po* _Pdest)
	{
	}

	/// <summary>
	/// Returns self and does not read allocator.
	/// </summary>
	internal unsafe static std.pi* dbv(std.pi* self, std.oi* allocator)
	{
		return self;
	}

	internal unsafe static std.pq* dbx(std.pq* _Val)
	{
		return _Val;
	}

	internal unsafe static void dby(std.om* _Alval, std.pq* _Pdest)
	{
	}

	internal unsafe static std.pl* dbz(std.pl* self, std.om* allocator)
	{
		return self;
	}

	/// <summary>
	/// Returns self and does not read allocator.
	/// </summary>
	internal unsafe static std.OptionListNodeAllocator* dce(std.OptionListNodeAllocator* self, std.OptionRecordAllocator* allocator)
	{
		return self;
	}

	internal unsafe static void dch(std.oi* allocator, std.po* _Ptr)
	{
	}

	internal unsafe static void dci(std.om* allocator, std.pq* _Ptr)
	{
	}

	/// <summary>
	/// Stores one FOMsg pointer into *_Ptr and skips a null _Ptr. It uses the same flag and finally
	/// shape as the record constructors.
	/// </summary>
	internal unsafe static void dcj(std.nx* allocator, FOMsg** _Ptr, FOMsg** _Val)
	{
		FOMsg** ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				*_Ptr = *_Val;
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Same guarded NpcInfo copy as daz. If ConstructNpcInfo throws, the finally block hands the
	/// target to delete.
	/// </summary>
	internal unsafe static void dck(std.nz* allocator, NpcInfo* _Ptr, NpcInfo* _Val)
	{
		NpcInfo* ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructNpcInfo(_Ptr, _Val);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, ptr);
			}
		}
	}

	/// <summary>
	/// Same string reset as dbh: the heap buffer is freed only at capacity 16 or more, then the
	/// string is left empty with capacity 15.
	/// </summary>
	internal unsafe static void dcm(std.OptionRecordAllocator* allocator, std.OptionRecord* _Ptr)
	{
		DialogOpt* ptr = (DialogOpt*)((int)_Ptr + 4);
		DialogOpt* ptr2 = (DialogOpt*)((int)ptr + 20);
		if (16u <= (uint)(*(int*)ptr2))
		{
			delete((void*)(*(int*)ptr));
		}
		*(int*)ptr2 = 15;
		*(int*)((int)ptr + 16) = 0;
		*(sbyte*)ptr = 0;
	}

	/// <summary>
	/// Same guarded int store as dbe.
	/// </summary>
	internal unsafe static void dcn(std.od* allocator, int* _Ptr, int* _Val)
	{
		int* ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				*_Ptr = *_Val;
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// The element count is read from the word at offset 8 of the list. No nodes are walked.
	/// </summary>
	internal unsafe static uint OptionListSize(std.OptionList* container)
	{
		return (uint)(*(int*)((int)container + 8));
	}

	/// <summary>
	/// Sets the iterator's node pointer to null, so it refers to no element until it is assigned.
	/// </summary>
	internal unsafe static std.OptionListConstIterator* ConstructIterator(std.OptionListConstIterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Both iterator kinds are cast to the unchecked iterator and advanced through its overload.
	/// The same iterator is returned so the call can chain.
	/// </summary>
	internal unsafe static std.OptionListConstIterator* IncrementIterator(std.OptionListConstIterator* iterator)
	{
		IncrementIterator((std.OptionListUncheckedIterator*)iterator);
		return iterator;
	}

	/// <summary>
	/// Returns one fixed constant whatever list is passed, and the list is not read. dcv returns
	/// the same constant for an allocator.
	/// </summary>
	internal unsafe static uint dcr(std.OptionList* container)
	{
		return 119304647u;
	}

	internal unsafe static std.OptionListIterator* dcs(std.OptionListIterator* self)
	{
		IncrementIterator((std.OptionListUncheckedIterator*)self);
		return self;
	}

	/// <summary>
	/// Nulls the unchecked iterator's node pointer and returns it.
	/// </summary>
	internal unsafe static std.OptionListUncheckedIterator* daa(std.OptionListUncheckedIterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static uint dcv(std.OptionRecordAllocator* allocator)
	{
		return 119304647u;
	}

	internal unsafe static uint* dcx(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Builds a number–string pair in place. The first word is copied from *_Val1. The string at
	/// offset 4 is first made empty (capacity 15, length 0, zero first byte) so StringAssign sees a
	/// valid target. Then all of *_Val2 is assigned, starting at position 0 with the largest count.
	/// </summary>
	internal unsafe static std.NumberStringPairBase* dcy(std.NumberStringPairBase* pair, uint* _Val1, std.NarrowString* _Val2)
	{
		*(int*)pair = *(int*)_Val1;
		std.NarrowString* ptr = (std.NarrowString*)((int)pair + 4);
		*(int*)((int)ptr + 20) = 15;
		*(int*)((int)ptr + 16) = 0;
		*(sbyte*)ptr = 0;
		StringAssign(ptr, _Val2, 0u, uint.MaxValue);
		return pair;
	}

	internal unsafe static std.NumberStringPair* dcz(std.NumberStringPair* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// MessageMapBuyNode makes a tree node from *_Val, and MessageMapInsertNode places it and fills
	/// *result. The false argument is passed through unchanged.
	/// </summary>
	internal unsafe static std.MessageMapInsertResult* MessageMapInsert(std.MessageMapTree* tree, std.MessageMapInsertResult* result, std.NumberStringPair* _Val)
	{
		MessageMapInsertNode(tree, result, MessageMapBuyNode((std.MessageMapContainer*)tree, _Val), false);
		return result;
	}

	internal unsafe static uint* ddb(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Identical to dcy: the string is copied, not moved.
	/// </summary>
	internal unsafe static std.NumberStringPairBase* ddc(std.NumberStringPairBase* pair, uint* _Val1, std.NarrowString* _Val2)
	{
		*(int*)pair = *(int*)_Val1;
		std.NarrowString* ptr = (std.NarrowString*)((int)pair + 4);
		*(int*)((int)ptr + 20) = 15;
		*(int*)((int)ptr + 16) = 0;
		*(sbyte*)ptr = 0;
		StringAssign(ptr, _Val2, 0u, uint.MaxValue);
		return pair;
	}

	/// <summary>
	/// Finds the length of _Right by scanning to its terminating zero, then compares all of _Left
	/// (length at offset 16) with those bytes. The result is true only when StringCompare returns
	/// 0. For "abc" the scan stops 3 bytes in, so 3 bytes are compared; an empty _Right skips the
	/// loop and compares 0 bytes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringEqualsCString(std.NarrowString* _Left, sbyte* _Right)
	{
		sbyte* ptr = _Right;
		if (*_Right != 0)
		{
			while (true)
			{
				ptr++;
				if (*ptr == 0)
				{
					break;
				}
			}
		}
		int num = (int)ptr - (int)_Right;
		return StringCompare(_Left, 0u, (uint)(*(int*)((int)_Left + 16)), _Right, (uint)num) == 0;
	}

	/// <summary>
	/// Forwards to the tagged UninitializedCopyStrings with a nonscalar tag.
	/// </summary>
	internal unsafe static std.NarrowString* dde(std.StringVectorIterator _First, std.StringVectorIterator _Last, std.NarrowString* _Dest, std.StringAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return UninitializedCopyStrings(_First, _Last, _Dest, _Al, tag);
	}

	/// <summary>
	/// Assigns each 28-byte string of [_First, _Last) over the string at the same position in _Dest
	/// and returns the end of the written range. An empty range returns _Dest unchanged. The
	/// destination strings must already be valid, because StringAssign overwrites them instead of
	/// constructing them.
	/// </summary>
	internal unsafe static std.NarrowString* daq(std.NarrowString* _First, std.NarrowString* _Last, std.NarrowString* _Dest, std._Nonscalar_ptr_iterator_tag tag)
	{
		while (_First != _Last)
		{
			StringAssign(_Dest, _First, 0u, uint.MaxValue);
			_Dest = (std.NarrowString*)((int)_Dest + 28);
			_First = (std.NarrowString*)((int)_First + 28);
		}
		return _Dest;
	}

	/// <summary>
	/// Adds a nonscalar tag and forwards to the tagged overload.
	/// </summary>
	internal unsafe static std.NarrowString* UninitializedCopyStrings(std.NarrowString* _First, std.NarrowString* _Last, std.NarrowString* _Dest, std.StringAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return UninitializedCopyStrings(_First, _Last, _Dest, _Al, tag);
	}

	internal unsafe static NpcInfo* ddh(NpcInfo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded NpcInfo copy as dck.
	/// </summary>
	internal unsafe static void ddi(std.nz* allocator, NpcInfo* _Ptr, NpcInfo* _Val)
	{
		NpcInfo* ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructNpcInfo(_Ptr, _Val);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal unsafe static NpcInfo* ddj(NpcInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.OptionRecordRvalue* ddk(std.OptionRecordRvalue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.OptionRecord* ddm(std.OptionRecord* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the nonscalar tag for NpcInfo ranges without reading either pointer. Only the tag's
	/// type matters, because it picks the overload.
	/// </summary>
	internal unsafe static std._Nonscalar_ptr_iterator_tag ddo(NpcInfo* left, NpcInfo* right)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ddp(DemandResult* left, DemandResult* right)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Tagged form of DestroyDemandResults with the same 204-byte stride and the same whole-step
	/// rule for _Last.
	/// </summary>
	internal unsafe static void DestroyDemandResults(DemandResult* _First, DemandResult* _Last, std.DemandResultAllocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		while (_First != _Last)
		{
			DestroyDemandResult(_First);
			_First = (DemandResult*)((int)_First + 204);
		}
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ddq(DialogAnswer* left, DialogAnswer* right)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ddr(Dialog* left, Dialog* right)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Tagged form of dbm with the same 60-byte stride.
	/// </summary>
	internal unsafe static void dbm(Dialog* _First, Dialog* _Last, std.nv* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		while (_First != _Last)
		{
			DestroyDialog(_First);
			_First = (Dialog*)((int)_First + 60);
		}
	}

	/// <summary>
	/// Pointer-range copy by memmove, returning _Dest plus the moved byte count. _Al is not read.
	/// </summary>
	internal unsafe static FOMsg** dds(FOMsg** _First, FOMsg** _Last, FOMsg** _Dest, std.nx* _Al)
	{
		uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
		return (FOMsg**)((int)memmove(_Dest, _First, num) + (int)num);
	}

	/// <summary>
	/// Scalar tag for FOMsg* ranges, which matches the memmove-based overloads such as der.
	/// </summary>
	internal unsafe static std._Scalar_ptr_iterator_tag ddt(FOMsg** left, FOMsg** right)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal unsafe static void dbo(FOMsg** _First, FOMsg** _Last, std.nx* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Adds a nonscalar tag and a zero argument, then forwards to the full
	/// UninitializedCopyNpcInfos.
	/// </summary>
	internal unsafe static NpcInfo* UninitializedCopyNpcInfos(NpcInfo* _First, NpcInfo* _Last, NpcInfo* _Dest, std.nz* _Al)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return UninitializedCopyNpcInfos(_First, _Last, _Dest, _Al, 0, tag);
	}

	internal unsafe static void DestroyNpcInfos(NpcInfo* _First, NpcInfo* _Last, std.nz* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		while (_First != _Last)
		{
			DestroyNpcInfo(_First);
			_First = (NpcInfo*)((int)_First + 228);
		}
	}

	/// <summary>
	/// int form of dds: memmove, then _Dest plus the moved byte count.
	/// </summary>
	internal unsafe static int* ddv(int* _First, int* _Last, int* _Dest, std.od* _Al)
	{
		uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
		return (int*)((int)memmove(_Dest, _First, num) + (int)num);
	}

	/// <summary>
	/// Scalar tag for int ranges, which matches dew.
	/// </summary>
	internal unsafe static std._Scalar_ptr_iterator_tag ddw(int* left, int* right)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal unsafe static void dbs(int* _First, int* _Last, std.od* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal unsafe static void ddx(std.po* _Ptr)
	{
	}

	internal unsafe static void ddy(std.pq* _Ptr)
	{
	}

	/// <summary>
	/// Guarded NpcInfo copy without an allocator parameter. Its behaviour is otherwise the same as
	/// ddi.
	/// </summary>
	internal unsafe static void ddz(NpcInfo* _Ptr, NpcInfo* _Val)
	{
		NpcInfo* ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructNpcInfo(_Ptr, _Val);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, ptr);
			}
		}
	}

	/// <summary>
	/// Same string reset at offset 4 as dbh, without the allocator parameter.
	/// </summary>
	internal unsafe static void dea(std.OptionRecord* _Ptr)
	{
		DialogOpt* ptr = (DialogOpt*)((int)_Ptr + 4);
		DialogOpt* ptr2 = (DialogOpt*)((int)ptr + 20);
		if (16u <= (uint)(*(int*)ptr2))
		{
			delete((void*)(*(int*)ptr));
		}
		*(int*)ptr2 = 15;
		*(int*)((int)ptr + 16) = 0;
		*(sbyte*)ptr = 0;
	}

	internal unsafe static std.OptionListIterator* dec(std.OptionListIterator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Empties the record's string at offset 4 as dbh does. If bit 0 of flags is set, it also frees
	/// the record itself. With flags 0 only the string is released and the record's memory stays.
	/// The record address is returned either way.
	/// </summary>
	internal unsafe static void* DeleteOption(std.OptionRecord* item, uint flags)
	{
		DialogOpt* ptr = (DialogOpt*)((int)item + 4);
		DialogOpt* ptr2 = (DialogOpt*)((int)ptr + 20);
		if (16u <= (uint)(*(int*)ptr2))
		{
			delete((void*)(*(int*)ptr));
		}
		*(int*)ptr2 = 15;
		*(int*)((int)ptr + 16) = 0;
		*(sbyte*)ptr = 0;
		if ((flags & 1) != 0)
		{
			delete((void*)item);
		}
		return item;
	}

	/// <summary>
	/// Nonscalar tag for string ranges; the arguments are not read.
	/// </summary>
	internal unsafe static std._Nonscalar_ptr_iterator_tag deg(std.StringVectorIterator* left, std.NarrowString** right)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Guarded construct of an OptionRecord from an rvalue source. If the inner ConstructOption
	/// throws, _Pdest goes to delete in the finally block.
	/// </summary>
	internal unsafe static void ConstructOption(std.OptionRecordAllocator* _Alval, std.OptionRecord* _Pdest, std.OptionRecordRvalue* _Src)
	{
		std.OptionRecord* ptr;
		ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				ConstructOption(_Pdest, _Src);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Same guard as the overload above, for a plain OptionRecord source.
	/// </summary>
	internal unsafe static void ConstructOption(std.OptionRecordAllocator* _Alval, std.OptionRecord* _Pdest, std.OptionRecord* _Src)
	{
		std.OptionRecord* ptr;
		ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				ConstructOption(_Pdest, _Src);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	internal unsafe static NpcInfo* del(NpcInfo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Destroys one DemandResult in place; the allocator is not read and no memory is freed.
	/// </summary>
	internal unsafe static void dem(std.DemandResultAllocator* _Alval, DemandResult* _Pdest)
	{
		DestroyDemandResult(_Pdest);
	}

	internal unsafe static void deo(std.nv* _Alval, Dialog* _Pdest)
	{
		DestroyDialog(_Pdest);
	}

	/// <summary>
	/// Ignores value and always returns null.
	/// </summary>
	internal unsafe static FOMsg** dep(FOMsg** value)
	{
		return null;
	}

	/// <summary>
	/// Same memmove copy as dds. The allocator, the extra pointer and the tag are not read.
	/// </summary>
	internal unsafe static FOMsg** der(FOMsg** _First, FOMsg** _Last, FOMsg** _Dest, std.nx* allocator, FOMsg** unused, std._Scalar_ptr_iterator_tag tag)
	{
		uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
		return (FOMsg**)((int)memmove(_Dest, _First, num) + (int)num);
	}

	/// <summary>
	/// Ignores value and always returns null.
	/// </summary>
	internal unsafe static NpcInfo* des(NpcInfo* value)
	{
		return null;
	}

	internal unsafe static void deu(std.nz* _Alval, NpcInfo* _Pdest)
	{
		DestroyNpcInfo(_Pdest);
	}

	internal unsafe static int* dev(int* value)
	{
		return null;
	}

	/// <summary>
	/// Same memmove copy as ddv, ignoring the extra arguments.
	/// </summary>
	internal unsafe static int* dew(int* _First, int* _Last, int* _Dest, std.od* allocator, int* unused, std._Scalar_ptr_iterator_tag tag)
	{
		uint num = (uint)((((int)_Last - (int)_First) >> 2) * 4);
		return (int*)((int)memmove(_Dest, _First, num) + (int)num);
	}

	internal unsafe static std.OptionListIterator* dex(std.OptionListIterator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Destroys in place only; the allocator is not read.
	/// </summary>
	internal unsafe static void dez(std.DemandResultAllocator* allocator, DemandResult* _Ptr)
	{
		DestroyDemandResult(_Ptr);
	}

	internal unsafe static void dfb(std.nv* allocator, Dialog* _Ptr)
	{
		DestroyDialog(_Ptr);
	}

	internal unsafe static void dfc(std.nz* allocator, NpcInfo* _Ptr)
	{
		DestroyNpcInfo(_Ptr);
	}

	/// <summary>
	/// Guarded OptionRecord copy, the same as ConstructOption with a plain source.
	/// </summary>
	internal unsafe static void dfd(std.OptionRecordAllocator* allocator, std.OptionRecord* _Ptr, std.OptionRecord* _Val)
	{
		std.OptionRecord* ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructOption(_Ptr, _Val);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Forwards straight to AllocatorConstructMoved.
	/// </summary>
	internal unsafe static void dfe(std.NumberStringPairAllocator* _Alval, std.NumberStringPair* _Pdest, std.NumberStringPair* _Src)
	{
		AllocatorConstructMoved(_Alval, _Pdest, _Src);
	}

	/// <summary>
	/// Guarded OptionRecord construct from an rvalue source.
	/// </summary>
	internal unsafe static void dff(std.OptionRecordAllocator* allocator, std.OptionRecord* _Ptr, std.OptionRecordRvalue* _Val)
	{
		std.OptionRecord* ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructOption(_Ptr, _Val);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Guarded NpcInfo copy; on a throw, _Pdest is passed to delete.
	/// </summary>
	internal unsafe static void dfg(std.nz* _Alval, NpcInfo* _Pdest, NpcInfo* _Src)
	{
		NpcInfo* ptr;
		ptr = _Pdest;
		bool flag = false;
		try
		{
			if (_Pdest != null)
			{
				ConstructNpcInfo(_Pdest, _Src);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Destroys the record in place without freeing it.
	/// </summary>
	internal unsafe static void dfh(DemandResult* _Ptr)
	{
		DestroyDemandResult(_Ptr);
	}

	internal unsafe static void dfj(Dialog* _Ptr)
	{
		DestroyDialog(_Ptr);
	}

	internal unsafe static void dfk(NpcInfo* _Ptr)
	{
		DestroyNpcInfo(_Ptr);
	}

	/// <summary>
	/// Destroys the record and also frees its memory when bit 0 of flags is set, so flags 1 frees
	/// and flags 0 only destroys. Returns item either way.
	/// </summary>
	internal unsafe static void* dfm(DemandResult* item, uint flags)
	{
		DestroyDemandResult(item);
		if ((flags & 1) != 0)
		{
			delete((void*)item);
		}
		return item;
	}

	/// <summary>
	/// Same flag rule as dfm, for a Dialog.
	/// </summary>
	internal unsafe static void* dfo(Dialog* item, uint flags)
	{
		DestroyDialog(item);
		if ((flags & 1) != 0)
		{
			delete((void*)item);
		}
		return item;
	}

	/// <summary>
	/// Same flag rule as dfm, for an NpcInfo.
	/// </summary>
	internal unsafe static void* dfp(NpcInfo* item, uint flags)
	{
		DestroyNpcInfo(item);
		if ((flags & 1) != 0)
		{
			delete((void*)item);
		}
		return item;
	}

	/// <summary>
	/// Move-constructs a number–string pair into _Ptr: it copies the number word, readies the
	/// target string as empty, then moves the source string in. A null _Ptr skips the work, and a
	/// throw hands _Ptr to delete.
	/// </summary>
	internal unsafe static void AllocatorConstructMoved(std.NumberStringPairAllocator* allocator, std.NumberStringPair* _Ptr, std.NumberStringPair* _Val)
	{
		std.NumberStringPair* ptr;
		std.NarrowString* ptr2;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
				ptr2 = (std.NarrowString*)((int)_Ptr + 4);
				*(int*)((int)ptr2 + 20) = 15;
				*(int*)((int)ptr2 + 16) = 0;
				*(sbyte*)ptr2 = 0;
				// The target must be empty and inline before StringMoveAssign, so its fields are
				// set just above rather than left holding leftover memory.
				StringMoveAssign(ptr2, (std.NarrowString*)((int)_Val + 4));
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Guarded NpcInfo copy, the same as dfg.
	/// </summary>
	internal unsafe static void eow(std.nz* allocator, NpcInfo* _Ptr, NpcInfo* _Val)
	{
		NpcInfo* ptr;
		ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructNpcInfo(_Ptr, _Val);
				flag = true;
			}
			else
			{
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal unsafe static NpcInfo* dfu(NpcInfo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* dfv(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static DialogOpt* dfw(DialogOpt* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-builds a pair from _Right in the same steps as AllocatorConstructMoved, but with no
	/// null check, and returns pair.
	/// </summary>
	internal unsafe static std.NumberStringPair* eon(std.NumberStringPair* pair, std.NumberStringPair* _Right)
	{
		*(int*)pair = *(int*)_Right;
		std.NarrowString* ptr = (std.NarrowString*)((int)pair + 4);
		*(int*)((int)ptr + 20) = 15;
		*(int*)((int)ptr + 16) = 0;
		*(sbyte*)ptr = 0;
		StringMoveAssign(ptr, (std.NarrowString*)((int)_Right + 4));
		return pair;
	}

	internal unsafe static uint* dfx(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Like dcy, except *_Val2 is moved into the string instead of copied.
	/// </summary>
	internal unsafe static std.NumberStringPairBase* dfy(std.NumberStringPairBase* pair, uint* _Val1, std.NarrowString* _Val2)
	{
		*(int*)pair = *(int*)_Val1;
		std.NarrowString* ptr = (std.NarrowString*)((int)pair + 4);
		*(int*)((int)ptr + 20) = 15;
		*(int*)((int)ptr + 16) = 0;
		*(sbyte*)ptr = 0;
		StringMoveAssign(ptr, _Val2);
		return pair;
	}

	internal unsafe static uint* dfz(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* dgb(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same length scan as StringEqualsCString, but the five-argument StringCompare result is
	/// returned unchanged instead of being tested against 0.
	/// </summary>
	internal unsafe static int StringCompare(std.NarrowString* str, sbyte* _Ptr)
	{
		sbyte* ptr = _Ptr;
		if (*_Ptr != 0)
		{
			while (true)
			{
				ptr++;
				if (*ptr == 0)
				{
					break;
				}
			}
		}
		int num = (int)ptr - (int)_Ptr;
		return StringCompare(str, 0u, (uint)(*(int*)((int)str + 16)), _Ptr, (uint)num);
	}

	/// <summary>
	/// Forwards to the ANSI GetPrivateProfileIntA, which reads an integer key from an INI-style
	/// file and yields nDefault when the key is absent.
	/// </summary>
	internal unsafe static uint GetPrivateProfileInt(sbyte* lpAppName, sbyte* lpKeyName, int nDefault, sbyte* lpFileName)
	{
		return GetPrivateProfileIntA(lpAppName, lpKeyName, nDefault, lpFileName);
	}

	/// <summary>
	/// Forwards to GetPrivateProfileStringA. nSize is the capacity of lpReturnedString in
	/// characters.
	/// </summary>
	internal unsafe static uint GetPrivateProfileString(sbyte* lpAppName, sbyte* lpKeyName, sbyte* lpDefault, sbyte* lpReturnedString, uint nSize, sbyte* lpFileName)
	{
		return GetPrivateProfileStringA(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
	}

	/// <summary>
	/// Returns the word at offset 4 of the manager, read as a byte pointer. Nothing is copied.
	/// </summary>
	internal unsafe static byte* dgo(FileManager* manager)
	{
		return (byte*)(*(int*)((int)manager + 4));
	}

	/// <summary>
	/// Forwards to dht with the pointer recast and does nothing else.
	/// </summary>
	internal unsafe static void dgt(std.mp* self)
	{
		dht((std.qo*)self);
	}

	/// <summary>
	/// Empties a string that starts at str itself. The first word is freed when capacity at +20 is
	/// 16 or more, then capacity is set to 15, length to 0 and the first byte to 0.
	/// </summary>
	internal unsafe static void dgx(std.qm* str)
	{
		std.qm* ptr = (std.qm*)((int)str + 20);
		if (16u <= (uint)(*(int*)ptr))
		{
			delete((void*)(*(int*)str));
		}
		*(int*)ptr = 15;
		*(int*)((int)str + 16) = 0;
		*(sbyte*)str = 0;
	}

	/// <summary>
	/// Same reset as dgx, for the other string type.
	/// </summary>
	internal unsafe static void dgy(std.qn* str)
	{
		std.qn* ptr = (std.qn*)((int)str + 20);
		if (16u <= (uint)(*(int*)ptr))
		{
			delete((void*)(*(int*)str));
		}
		*(int*)ptr = 15;
		*(int*)((int)str + 16) = 0;
		*(sbyte*)str = 0;
	}

	/// <summary>
	/// True for the character codes '&gt;' (62), '&lt;' (60), '=' (61), '+' (43), '-' (45), '*'
	/// (42), '/' (47), '!' (33), '}' (125) and '{' (123). Any other value, including 0, gives
	/// false. The manager is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsOperator(DialogManager* manager, sbyte oper)
	{
		switch (oper)
		{
		case 62:
		case 60:
		case 61:
		case 43:
		case 45:
		case 42:
		case 47:
		case 33:
		case 125:
		case 123:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True only for 'p' (112) and 'n' (110). The test is case-sensitive, so 'P' gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSpeaker(DialogManager* manager, sbyte who)
	{
		if (who != 112 && who != 110)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Zeros the begin, end and capacity-end words, giving an empty list with no storage. The first
	/// push-back then finds end equal to capacity-end and reserves.
	/// </summary>
	internal unsafe static std.DemandResultVector* ConstructDemandList(std.DemandResultVector* vector)
	{
		*(int*)vector = 0;
		*(int*)((int)vector + 4) = 0;
		*(int*)((int)vector + 8) = 0;
		return vector;
	}

	/// <summary>
	/// Appends a copy of *_Val after the last 204-byte record. _Val counts as inside the list when
	/// begin &lt;= _Val &lt; end, so a pointer equal to end takes the outside path. When end equals
	/// capacity-end, DemandListReserve grows the storage before the copy.
	/// </summary>
	internal unsafe static void DemandListPushBack(std.DemandResultVector* vector, DemandResult* _Val)
	{
		uint num = (uint)(*(int*)((int)vector + 4));
		int num3;
		if ((uint)_Val < num && (uint)(*(int*)vector) <= (uint)_Val)
		{
			num3 = 1;
		}
		else
		{
			num3 = 0;
		}
		if ((byte)num3 != 0)
		{
			// The index is kept, not the pointer, since DemandListReserve may move the storage when
			// it grows it. For example, with _Val at begin + 408, num2 is 2, and the source is
			// rebuilt as new begin + 2 * 204.
			int num2 = ((int)_Val - *(int*)vector) / 204;
			if ((int)num == *(int*)((int)vector + 8))
			{
				DemandListReserve(vector, 1u);
			}
			// The source is rebuilt from the saved index and the possibly new begin, and the copy
			// goes into the slot at the current end.
			DemandResult* ptr = (DemandResult*)(num2 * 204 + *(int*)vector);
			DemandResult* ptr3 = (DemandResult*)(*(int*)((int)vector + 4));
			DemandResult* ptr2;
			ptr2 = ptr3;
			bool flag = false;
			try
			{
				if (ptr3 != null)
				{
					ConstructDemandResult(ptr3, ptr);
					flag = true;
				}
				else
				{
					flag = true;
				}
			}
			finally
			{
				// If ConstructDemandResult throws, the slot goes to delete and the end word below
				// is never advanced, so the list keeps its old size.
				if (!flag)
				{
					delete(ptr2, ptr3);
				}
			}
			*(int*)((int)vector + 4) = *(int*)((int)vector + 4) + 204;
		}
		else
		{
			// If _Val lies outside the list, growing cannot move it, so its pointer stays valid
			// across DemandListReserve.
			if ((int)num == *(int*)((int)vector + 8))
			{
				DemandListReserve(vector, 1u);
			}
			void* pointerOperand = *(void**)((int)vector + 4);
			DemandResult* ptr4 = (DemandResult*)pointerOperand;
			bool flag2 = false;
			try
			{
				if (pointerOperand != null)
				{
					ConstructDemandResult((DemandResult*)pointerOperand, _Val);
					flag2 = true;
				}
				else
				{
					flag2 = true;
				}
			}
			finally
			{
				if (!flag2)
				{
					delete(ptr4, pointerOperand);
				}
			}
			*(int*)((int)vector + 4) = *(int*)((int)vector + 4) + 204;
		}
	}

	/// <summary>
	/// Same empty-list setup as ConstructDemandList, for a DialogAnswer list.
	/// </summary>
	internal unsafe static std.DialogAnswerVector* dhn(std.DialogAnswerVector* vector)
	{
		*(int*)vector = 0;
		*(int*)((int)vector + 4) = 0;
		*(int*)((int)vector + 8) = 0;
		return vector;
	}

	/// <summary>
	/// Appends a copy of *_Val to a list of 40-byte DialogAnswer records. The rule is the same as
	/// in DemandListPushBack: a value from inside the list is found again by its index after growth.
	/// </summary>
	internal unsafe static void AnswerListPushBack(std.DialogAnswerVector* vector, DialogAnswer* _Val)
	{
		uint num = (uint)(*(int*)((int)vector + 4));
		int num3;
		if ((uint)_Val < num && (uint)(*(int*)vector) <= (uint)_Val)
		{
			num3 = 1;
		}
		else
		{
			num3 = 0;
		}
		if ((byte)num3 != 0)
		{
			// For example, _Val at begin + 80 gives index 2, and the source becomes begin + 2 * 40
			// after AnswerListReserve. The copy then goes through the allocator stored at offset 12.
			uint num2 = (uint)(((int)_Val - *(int*)vector) / 40);
			if ((int)num == *(int*)((int)vector + 8))
			{
				AnswerListReserve(vector, 1u);
			}
			// The address is taken after AnswerListReserve may reallocate, so the old _Val is not
			// used here.
			ConstructDialogAnswer((std.DialogAnswerAllocator*)((int)vector + 12), *(int*)((int)vector + 4), (int)(num2 * 40u) + *(int*)vector);
			*(int*)((int)vector + 4) = *(int*)((int)vector + 4) + 40;
		}
		else
		{
			if ((int)num == *(int*)((int)vector + 8))
			{
				AnswerListReserve(vector, 1u);
			}
			// The two-argument ConstructDialogAnswer copies from the original _Val, and end
			// advances by 40 only after it returns.
			ConstructDialogAnswer(*(int*)((int)vector + 4), _Val);
			*(int*)((int)vector + 4) = *(int*)((int)vector + 4) + 40;
		}
	}

	/// <summary>
	/// Zeros the three words at offsets 0, 4 and 8 and returns the same pointer.
	/// </summary>
	internal unsafe static std.mo* dhp(std.mo* vector)
	{
		*(int*)vector = 0;
		*(int*)((int)vector + 4) = 0;
		*(int*)((int)vector + 8) = 0;
		return vector;
	}
}
