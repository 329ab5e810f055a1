// Stand-ins for the MSVC standard library types the module names, most called by what they hold
// (the rest keep the decompiler's names). Each is opaque: the code reaches their fields by raw
// 32-bit offsets, so they stay empty, except the iterators passed by value, which carry their
// pointer.
internal static class std
{
    internal struct CStringIntPair { }
    internal struct DatIndex { }
    internal struct DatIndexConstIterator { }
    internal struct DatIndexEntry { }
    internal struct DatIndexIterator { }
    internal struct DatIndexTree { }

    internal struct DatIndexTreeVal
    {
        internal struct _Node { }
    }

    internal struct DatIndexUncheckedIterator { }
    internal struct DemandResultAllocator { }
    internal struct DemandResultVector { }
    internal struct DialogAnswerAllocator { }
    internal struct DialogAnswerVector { }
    internal struct FOMsgVector { }
    internal struct IntCStringPair { }
    internal struct IntStringPair { }
    internal struct IntVector { }
    internal struct MessageMap { }
    internal struct MessageMapConstIterator { }
    internal struct MessageMapContainer { }
    internal struct MessageMapInsertResult { }
    internal struct MessageMapIterator { }
    internal struct MessageMapTree { }
    internal struct MessageMapUncheckedIterator { }
    internal struct NameMapCompare { }
    internal struct NameMapConstIterator { }
    internal struct NameMapContainer { }
    internal struct NameMapEntry { }
    internal struct NameMapEntryAllocator { }
    internal struct NameMapIterator { }
    internal struct NameMapNodeAllocator { }
    internal struct NameMapPosition { }
    internal struct NameMapTree { }

    internal struct NameMapTreeVal
    {
        internal struct _Node { }
    }

    internal struct NarrowString { }
    internal struct NpcInfoVector { }
    internal struct NumberCStringPair { }
    internal struct NumberCharArrayPair { }
    internal struct NumberMapContainer { }
    internal struct NumberMapInsertResult { }
    internal struct NumberMapTree { }
    internal struct NumberStringPair { }
    internal struct NumberStringPairAllocator { }
    internal struct NumberStringPairBase { }
    internal struct NumberStringRefPair { }
    internal struct OptionList { }

    internal unsafe struct OptionListConstIterator
    {
        // list<OptionRecord>::iterator, passed by value: the node it points at.
        internal void* _Ptr;
    }

    internal struct OptionListContainer { }
    internal struct OptionListIterator { }
    internal struct OptionListNodeAllocator { }
    internal struct OptionListUncheckedIterator { }
    internal struct OptionRecord { }
    internal struct OptionRecordAllocator { }
    internal struct OptionRecordRvalue { }
    internal struct StringAllocator { }
    internal struct StringConstIterator { }
    internal struct StringIntPair { }
    internal struct StringIntPairAllocator { }
    internal struct StringIntPairBase { }
    internal struct StringIterator { }
    internal struct StringLess { }
    internal struct StringSet { }
    internal struct StringSetCompare { }
    internal struct StringSetConstIterator { }
    internal struct StringSetContainer { }
    internal struct StringSetInsertResult { }
    internal struct StringSetNodeAllocator { }
    internal struct StringSetRange { }
    internal struct StringSetTree { }
    internal struct StringSetUncheckedIterator { }
    internal struct StringVal { }

    internal unsafe struct StringVectorIterator
    {
        // vector<string>::iterator, passed by value: the element it points at.
        internal NarrowString* _Ptr;
    }

    internal struct TemplateVarAllocator { }
    internal struct TemplateVarConstIterator { }
    internal struct TemplateVarIterator { }
    internal struct TemplateVarVector { }
    internal struct WideCharAllocator { }
    internal struct WideString { }
    internal struct WideStringVal { }
    internal struct ZipIndex { }
    internal struct ZipIndexConstIterator { }
    internal struct ZipIndexEntry { }
    internal struct ZipIndexIterator { }
    internal struct ZipIndexTree { }
    internal struct ZipIndexUncheckedIterator { }
    internal struct _Bool_struct { }
    internal struct _Container_base0 { }
    internal struct _Container_base12 { }
    internal struct _Exception_ptr { }
    internal struct _Fac_node { }
    internal struct _Fac_tidy_reg_t { }
    internal struct _Iterator_base0 { }
    internal struct _Iterator_base12 { }
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct bf { }
    internal struct bidirectional_iterator_tag { }
    internal struct dz { }
    /// <summary>
    /// Empty here, while MSVC's std::exception holds a vtable pointer and a record with the message
    /// pointer and a flag for freeing it; nothing can be read from this one.
    /// </summary>
    internal struct exception { }

    internal struct fs
    {
        internal struct _Node { }
    }

    internal struct gm { }

    internal struct ios_base
    {
        internal struct failure { }
    }

    internal struct ka { }
    internal struct kf { }
    internal struct kg { }
    internal struct ki { }
    internal struct kj { }
    internal struct lc { }
    internal struct ld { }
    internal struct le { }
    internal struct lf { }
    internal struct lm { }

    internal struct locale
    {
        internal struct facet { }
    }

    internal struct lq { }
    internal struct mo { }
    internal struct mp { }
    internal struct nv { }
    internal struct nx { }
    internal struct nz { }
    internal struct od { }
    internal struct oi { }
    internal struct om { }
    internal struct pi { }
    internal struct pl { }
    internal struct po { }
    internal struct pq { }
    internal struct qm { }
    internal struct qn { }
    internal struct qo { }
    internal struct runtime_error { }
    /// <summary>
    /// An empty struct here, so sizeof gives 1 in C#, while MSVC's basic_streambuf&lt;char&gt;
    /// holds a vtable pointer and its get and put pointers; stubs/StreamBuf.cs reaches those
    /// through raw offsets into memory the caller provides.
    /// </summary>
    internal struct streambuf { }
    internal struct strstreambuf { }
    internal struct system_error { }
    internal struct td { }
    internal struct wd { }
    internal struct we { }
    internal struct wf { }
    internal struct wh { }
}

// The module's fixed-size char arrays, named by their size (CharArray: a size the code does not
// show).
internal static class NativeArrays
{
    internal struct CharArray { }
    internal struct CharArray128 { }
    internal struct CharArray2048 { }
    internal struct CharArray32 { }
    internal struct CharArray4096 { }
    internal struct CharArray8192 { }
}
