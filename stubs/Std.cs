// Stand-ins for the MSVC standard library types the module names (decompiler's names kept).
// Each is opaque: the code reaches their fields by raw 32-bit offsets, so they stay empty,
// except the iterators passed by value, which carry their pointer.
internal static class std
{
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
    internal struct StringLess { }
    internal struct TemplateVarAllocator { }
    internal struct TemplateVarConstIterator { }
    internal struct TemplateVarIterator { }
    internal struct TemplateVarVector { }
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
    internal struct ab { }
    internal unsafe struct ap
    {
        // vector<string>::iterator, passed by value: the element it points at.
        internal bh* _Ptr;
    }

    internal struct at { }
    internal struct ax { }
    internal struct bd { }
    internal struct bf { }
    internal struct bh { }
    internal struct bidirectional_iterator_tag { }
    internal struct bj { }
    internal struct bk { }
    internal struct bp { }
    internal struct bu { }
    internal struct bv { }
    internal struct ca { }
    internal struct cb { }
    internal struct cs { }
    internal struct cu { }
    internal struct cv { }
    internal struct dc { }
    internal struct dd { }
    internal struct dz { }
    internal struct exception { }
    internal struct fa { }
    internal struct fl { }
    internal struct fm { }
    internal struct fn { }
    internal struct fp { }
    internal struct fq { }
    internal struct fr { }
    internal struct fs
    {
        internal struct _Node { }
    }

    internal struct fu { }
    internal struct fv { }
    internal struct fx { }
    internal struct ge { }
    internal struct gi { }
    internal struct gk { }
    internal struct gl { }
    internal struct gm { }
    internal struct gt { }
    internal struct gv { }
    internal struct ha { }
    internal struct hb { }
    internal struct hc { }
    internal struct he { }
    internal struct ios_base
    {
        internal struct failure { }
    }

    internal struct ka { }
    internal struct kf { }
    internal struct kg { }
    internal struct ki { }
    internal struct kj { }
    internal struct ko { }
    internal struct ky { }
    internal struct kz { }
    internal struct la { }
    internal struct lb { }
    internal struct lc { }
    internal struct ld { }
    internal struct le { }
    internal struct lf { }
    internal struct lg { }
    internal struct lh { }
    internal struct li { }
    internal struct lj { }
    internal struct lk { }
    internal struct ll { }
    internal struct lm { }
    internal struct locale
    {
        internal struct facet { }
    }

    internal struct lp
    {
        internal struct _Node { }
    }

    internal struct lq { }
    internal struct lw { }
    internal struct lx { }
    internal struct mo { }
    internal struct mp { }
    internal unsafe struct mr
    {
        // list<oc>::iterator, passed by value: the node it points at.
        internal void* _Ptr;
    }

    internal struct my { }
    internal struct ne { }
    internal struct ng { }
    internal struct nj { }
    internal struct nk { }
    internal struct nl { }
    internal struct nm { }
    internal struct nr { }
    internal struct nt { }
    internal struct nv { }
    internal struct nx { }
    internal struct nz { }
    internal struct ob { }
    internal struct oc { }
    internal struct od { }
    internal struct oi { }
    internal struct om { }
    internal struct oz { }
    internal struct pc { }
    internal struct pe { }
    internal struct pg { }
    internal struct pi { }
    internal struct pl { }
    internal struct pn { }
    internal struct po { }
    internal struct pq { }
    internal struct qm { }
    internal struct qn { }
    internal struct qo { }
    internal struct runtime_error { }
    internal struct strstreambuf { }
    internal struct system_error { }
    internal struct td { }
    internal struct tq { }
    internal struct ui { }
    internal struct uk { }
    internal struct wd { }
    internal struct we { }
    internal struct wf { }
    internal struct wh { }
}

// Stand-ins for the fixed-size char arrays the decompiler named a.*.
internal static class a
{
    internal struct de { }
    internal struct eb { }
    internal struct ei { }
    internal struct ff { }
    internal struct fw { }
}

internal static class NativeArrays
{
    internal struct CharArray2048 { }
}
