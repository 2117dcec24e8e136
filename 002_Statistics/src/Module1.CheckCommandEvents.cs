/*
 * Connects native proxy structures to managed statistics objects. The assignment routines pass the
 * proxy's managed-object part (at offset 8 for handler types, offset 0 for plain proxies) to ddu,
 * and for handler types also the slot at offset 16 to a second routine, then return the
 * destination. The accessors fetch the managed object through bjs at offset 4 and cast it to
 * BoxPlotMain, ClassData or a CheckCommandEventArgs, then show a dialog, add or remove a
 * CheckCommand handler, or get or set a property. The last group manages a growable buffer of
 * 8-byte elements, each a pointer followed by a reference-count pointer: cdq appends, cdx and cef
 * copy-construct elements, and ceg empties the buffer.
 */
using std;
using std.tr1;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Dorlania.CYTETEC.Common.Proxy;
using Dorlania.CYTETEC.PrintCreator.Statistics;

internal unsafe partial class Module1
{

    /// <summary>
    /// Native routine that cdw and ceg call with the block or object to release; it uses the cdecl
    /// convention.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]

    internal unsafe static extern void delete(void* p0);

    /// <summary>
    /// Thiscall entry taking the container base; ceg calls it on the buffer header before
    /// destroying the elements.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]

    internal unsafe static extern void euc(_Container_base0* p0);

    /// <summary>
    /// Assignment for az: the managed-object part at offset 8 goes to ddu and the handler slot at
    /// offset 16 goes to bwg; returning o lets calls be chained.
    /// </summary>
    internal unsafe static az* bsm(az* o, az* r)
    {

        ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
        bwg((bs*)((byte*)o + 16), (bs*)((byte*)r + 16));
        return o;

    }

    /// <summary>
    /// Reinterprets the handler as az before passing it to bvz, so both types must keep the same
    /// field offsets.
    /// </summary>
    internal unsafe static void bso(CBoxPlotCheckCommandEventHandler* o)
    {

        bvz((az*)o);

    }

    /// <summary>
    /// Same steps as bsm, typed for CBoxPlotCheckCommandEventHandler; the offsets 8 and 16 must
    /// stay in step with az.
    /// </summary>
    internal unsafe static CBoxPlotCheckCommandEventHandler* bsp(CBoxPlotCheckCommandEventHandler* o, CBoxPlotCheckCommandEventHandler* r)
    {

        ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
        bwg((bs*)((byte*)o + 16), (bs*)((byte*)r + 16));
        return o;

    }

    internal unsafe static void bss(bi* o)
    {

        ddt((CManagedObjectProxy*)o);

    }

    /// <summary>
    /// Here the proxy itself is the CManagedObjectProxy, so no offset is added, unlike the handler
    /// types, which hold it at offset 8.
    /// </summary>
    internal unsafe static CBoxPlotCheckCommandEventHandlerProxy* bsu(CBoxPlotCheckCommandEventHandlerProxy* o, CBoxPlotCheckCommandEventHandlerProxy* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    /// <summary>
    /// Counterpart of bsu; it passes the same offset-0 proxy to ddt.
    /// </summary>
    internal unsafe static void bsw(CBoxPlotCheckCommandEventHandlerProxy* o)
    {

        ddt((CManagedObjectProxy*)o);

    }

    internal unsafe static CScatterPlotCheckCommandEventArgsProxy* bsy(CScatterPlotCheckCommandEventArgsProxy* o, CScatterPlotCheckCommandEventArgsProxy* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    /// <summary>
    /// Scatter-plot counterpart of bsm: the handler slot at offset 16 goes to bwo instead of bwg.
    /// </summary>
    internal unsafe static ba* btb(ba* o, ba* r)
    {

        ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
        bwo((bt*)((byte*)o + 16), (bt*)((byte*)r + 16));
        return o;

    }

    internal unsafe static void btd(CScatterPlotCheckCommandEventHandler* o)
    {

        bwh((ba*)o);

    }

    /// <summary>
    /// Same steps as btb, typed for CScatterPlotCheckCommandEventHandler.
    /// </summary>
    internal unsafe static CScatterPlotCheckCommandEventHandler* bte(CScatterPlotCheckCommandEventHandler* o, CScatterPlotCheckCommandEventHandler* r)
    {

        ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
        bwo((bt*)((byte*)o + 16), (bt*)((byte*)r + 16));
        return o;

    }

    internal unsafe static void bth(bj* o)
    {

        ddt((CManagedObjectProxy*)o);

    }

    internal unsafe static CScatterPlotCheckCommandEventHandlerProxy* btj(CScatterPlotCheckCommandEventHandlerProxy* o, CScatterPlotCheckCommandEventHandlerProxy* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    internal unsafe static void btl(CScatterPlotCheckCommandEventHandlerProxy* o)
    {

        ddt((CManagedObjectProxy*)o);

    }

    internal unsafe static CBoxPlotMainProxy* btn(CBoxPlotMainProxy* o, CBoxPlotMainProxy* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    /// <summary>
    /// Returns 1 only when ShowDialog yields true. A false or null result both give 2, so a dialog
    /// closed without a result counts the same as a cancel.
    /// </summary>
    internal unsafe static uint btq(CBoxPlotMainProxy* o, HWND__* hwndOwner)
    {

        bool expected = true;
        // The native owner window handle is wrapped so the managed dialog can be parented to it.
        IntPtr owner = new IntPtr(hwndOwner);
        // Offset 4 of the proxy holds the reference that bjs turns into the managed BoxPlotMain.
        bool? r = ((global::Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotMain)bjs((n*)((byte*)o + 4))).ShowDialog(owner);
        if (r.HasValue && r.Value == expected)
            return 1;
        else
            return 2;

    }

    /// <summary>
    /// Subscribes the managed delegate behind the handler proxy (offset 4) to the dialog's
    /// CheckCommand event; btu reverses this.
    /// </summary>
    internal unsafe static void btt(CBoxPlotMainProxy* o, CBoxPlotCheckCommandEventHandlerProxy* checkCommandEventHandler)
    {

        EventHandler<CheckCommandEventArgs<BoxPlotObjectData>> checkCommandHandler = (EventHandler<CheckCommandEventArgs<BoxPlotObjectData>>)bjs((n*)((byte*)checkCommandEventHandler + 4));
        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotMain)bjs((n*)((byte*)o + 4))).CheckCommand += checkCommandHandler;

    }

    /// <summary>
    /// Pass the same handler proxy that was given to btt. The -= operator removes a matching
    /// delegate and does nothing if none is subscribed.
    /// </summary>
    internal unsafe static void btu(CBoxPlotMainProxy* o, CBoxPlotCheckCommandEventHandlerProxy* checkCommandEventHandler)
    {

        EventHandler<CheckCommandEventArgs<BoxPlotObjectData>> checkCommandHandler = (EventHandler<CheckCommandEventArgs<BoxPlotObjectData>>)bjs((n*)((byte*)checkCommandEventHandler + 4));
        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotMain)bjs((n*)((byte*)o + 4))).CheckCommand -= checkCommandHandler;

    }

    /// <summary>
    /// Passes the slot at offset 16 of o, together with the given handler, to buc. This is the same
    /// slot position that the assignment routines copy.
    /// </summary>
    internal unsafe static void btw(aq* o, bl* eventHandler)
    {

        buc((bl*)((byte*)o + 16), eventHandler);

    }

    /// <summary>
    /// Plain assignment: the whole object is treated as a CManagedObjectProxy at offset 0.
    /// </summary>
    internal unsafe static bb* bua(bb* o, bb* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    internal unsafe static void bue(at* o, bm* eventHandler)
    {

        buk((bm*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static bc* bui(bc* o, bc* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    internal unsafe static void bum(au* o, bn* eventHandler)
    {

        bus((bn*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static bd* buq(bd* o, bd* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    /// <summary>
    /// Same pattern as btw: offset 16 of o is the handler slot given to bva.
    /// </summary>
    internal unsafe static void buu(av* o, bo* eventHandler)
    {

        bva((bo*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static be* buy(be* o, be* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    internal unsafe static void bvc(aw* o, bp* eventHandler)
    {

        bvi((bp*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static bf* bvg(bf* o, bf* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    internal unsafe static void bvk(ax* o, bq* eventHandler)
    {

        bvq((bq*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static bg* bvo(bg* o, bg* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    internal unsafe static void bvs(ay* o, br* eventHandler)
    {

        bvy((br*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static bh* bvw(bh* o, bh* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    /// <summary>
    /// Passes the handler slot at offset 16 to bwg, the same routine bsm uses when copying that
    /// slot.
    /// </summary>
    internal unsafe static void bwa(az* o, bs* eventHandler)
    {

        bwg((bs*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static bi* bwe(bi* o, bi* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    /// <summary>
    /// Scatter-plot variant of bwa, using the slot at offset 16 with bwo.
    /// </summary>
    internal unsafe static void bwi(ba* o, bt* eventHandler)
    {

        bwo((bt*)((byte*)o + 16), eventHandler);

    }

    internal unsafe static bj* bwm(bj* o, bj* r)
    {

        ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
        return o;

    }

    /// <summary>
    /// Forwards to bxi after reinterpreting the pointer type; the next several routines follow the
    /// same single-call pattern.
    /// </summary>
    internal unsafe static void bwp(bk* o)
    {

        bxi((ce*)o);

    }

    internal unsafe static void bxt(el* o)
    {

        bxu((em*)o);

    }

    internal unsafe static void byj(eo* o)
    {

        byl((eq*)o);

    }

    internal unsafe static void byk(ep* o)
    {

        bym((er*)o);

    }

    internal unsafe static void bzg(ev* o)
    {

        bzi((ex*)o);

    }

    internal unsafe static void bzh(ew* o)
    {

        bzj((ey*)o);

    }

    /// <summary>
    /// The bool is marshaled as a single byte (U1) in both directions, matching a one-byte native
    /// bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cab(CDataTableCheckCommandEventArgsProxy* o)
    {

        // Reads CalledFromCreateWindow from the data-table event arguments found behind offset 4.
        return ((CheckCommandEventArgs<DataTableObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow;

    }

    /// <summary>
    /// Setter paired with cab; it writes the flag on the same managed event-arguments object.
    /// </summary>
    internal unsafe static void cac(CDataTableCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool calledFromCreateWindow)
    {

        ((CheckCommandEventArgs<DataTableObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow = calledFromCreateWindow;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cad(CDataTableCheckCommandEventArgsProxy* o)
    {

        // Reads the Successed flag, which the event handler can set to report its outcome back to
        // native code.
        return ((CheckCommandEventArgs<DataTableObjectData>)bjs((n*)((byte*)o + 4))).Successed;

    }

    internal unsafe static void cae(CDataTableCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool successed)
    {

        ((CheckCommandEventArgs<DataTableObjectData>)bjs((n*)((byte*)o + 4))).Successed = successed;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cai(CFrequencyTableCheckCommandEventArgsProxy* o)
    {

        // Frequency-table version of cab; the cast must match the generic argument of the stored
        // event arguments.
        return ((CheckCommandEventArgs<FrequencyTableObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow;

    }

    internal unsafe static void caj(CFrequencyTableCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool calledFromCreateWindow)
    {

        ((CheckCommandEventArgs<FrequencyTableObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow = calledFromCreateWindow;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cak(CFrequencyTableCheckCommandEventArgsProxy* o)
    {

        return ((CheckCommandEventArgs<FrequencyTableObjectData>)bjs((n*)((byte*)o + 4))).Successed;

    }

    internal unsafe static void cal(CFrequencyTableCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool successed)
    {

        ((CheckCommandEventArgs<FrequencyTableObjectData>)bjs((n*)((byte*)o + 4))).Successed = successed;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cap(CHistogramCheckCommandEventArgsProxy* o)
    {

        return ((CheckCommandEventArgs<HistogramObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow;

    }

    internal unsafe static void caq(CHistogramCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool calledFromCreateWindow)
    {

        ((CheckCommandEventArgs<HistogramObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow = calledFromCreateWindow;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool car(CHistogramCheckCommandEventArgsProxy* o)
    {

        // Histogram version of the Successed getter.
        return ((CheckCommandEventArgs<HistogramObjectData>)bjs((n*)((byte*)o + 4))).Successed;

    }

    internal unsafe static void cas(CHistogramCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool successed)
    {

        ((CheckCommandEventArgs<HistogramObjectData>)bjs((n*)((byte*)o + 4))).Successed = successed;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool caw(CRelativeFrequencyLinePlotCheckCommandEventArgsProxy* o)
    {

        return ((CheckCommandEventArgs<RelativeFrequencyLinePlotObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow;

    }

    internal unsafe static void cax(CRelativeFrequencyLinePlotCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool calledFromCreateWindow)
    {

        ((CheckCommandEventArgs<RelativeFrequencyLinePlotObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow = calledFromCreateWindow;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cay(CRelativeFrequencyLinePlotCheckCommandEventArgsProxy* o)
    {

        // Relative-frequency-line-plot version of the Successed getter.
        return ((CheckCommandEventArgs<RelativeFrequencyLinePlotObjectData>)bjs((n*)((byte*)o + 4))).Successed;

    }

    internal unsafe static void caz(CRelativeFrequencyLinePlotCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool successed)
    {

        ((CheckCommandEventArgs<RelativeFrequencyLinePlotObjectData>)bjs((n*)((byte*)o + 4))).Successed = successed;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cbd(CBoxPlotCheckCommandEventArgsProxy* o)
    {

        // Box-plot version of the CalledFromCreateWindow getter.
        return ((CheckCommandEventArgs<BoxPlotObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow;

    }

    internal unsafe static void cbe(CBoxPlotCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool calledFromCreateWindow)
    {

        ((CheckCommandEventArgs<BoxPlotObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow = calledFromCreateWindow;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cbf(CBoxPlotCheckCommandEventArgsProxy* o)
    {

        return ((CheckCommandEventArgs<BoxPlotObjectData>)bjs((n*)((byte*)o + 4))).Successed;

    }

    internal unsafe static void cbg(CBoxPlotCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool successed)
    {

        ((CheckCommandEventArgs<BoxPlotObjectData>)bjs((n*)((byte*)o + 4))).Successed = successed;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cbk(CScatterPlotCheckCommandEventArgsProxy* o)
    {

        return ((CheckCommandEventArgs<ScatterPlotObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow;

    }

    internal unsafe static void cbl(CScatterPlotCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool calledFromCreateWindow)
    {

        ((CheckCommandEventArgs<ScatterPlotObjectData>)bjs((n*)((byte*)o + 4))).CalledFromCreateWindow = calledFromCreateWindow;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cbm(CScatterPlotCheckCommandEventArgsProxy* o)
    {

        // Scatter-plot version of the Successed getter.
        return ((CheckCommandEventArgs<ScatterPlotObjectData>)bjs((n*)((byte*)o + 4))).Successed;

    }

    internal unsafe static void cbn(CScatterPlotCheckCommandEventArgsProxy* o, [MarshalAs(UnmanagedType.U1)] bool successed)
    {

        ((CheckCommandEventArgs<ScatterPlotObjectData>)bjs((n*)((byte*)o + 4))).Successed = successed;

    }

    /// <summary>
    /// Each of the next five routines forwards its argument, with a reinterpreted pointer type, to
    /// a single routine.
    /// </summary>
    internal unsafe static void cbo(fb* o)
    {

        cbt((fg*)o);

    }

    internal unsafe static void cbp(fc* o)
    {

        cbu((fh*)o);

    }

    internal unsafe static void cbq(fd* o)
    {

        cbv((fi*)o);

    }

    internal unsafe static void cbr(fe* o)
    {

        cbw((fj*)o);

    }

    internal unsafe static void cbs(ff* o)
    {

        cbx((fk*)o);

    }

    /// <summary>
    /// Returns ClassDataStart from the managed ClassData behind offset 4 of the proxy.
    /// </summary>
    internal unsafe static double cdi(CClassDataProxy* o)
    {

        return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.ClassData)bjs((n*)((byte*)o + 4))).ClassDataStart;

    }

    internal unsafe static void cdj(CClassDataProxy* o, double classDataStart)
    {

        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.ClassData)bjs((n*)((byte*)o + 4))).ClassDataStart = classDataStart;

    }

    internal unsafe static double cdk(CClassDataProxy* o)
    {

        return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.ClassData)bjs((n*)((byte*)o + 4))).ClassDataEnd;

    }

    /// <summary>
    /// Writes ClassDataEnd; the setter enforces no ordering against ClassDataStart.
    /// </summary>
    internal unsafe static void cdl(CClassDataProxy* o, double classDataEnd)
    {

        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.ClassData)bjs((n*)((byte*)o + 4))).ClassDataEnd = classDataEnd;

    }

    internal unsafe static void cdp(fu* o)
    {

        cds((ga*)o);

    }

    /// <summary>
    /// Appends a copy of _Val. Word 0 of o is the first element, word 4 is one past the last, word
    /// 8 is the end of capacity, and offset 12 holds the allocator; each element is 8 bytes. When
    /// the buffer is full, cdt(o, 1) makes room for one more element before the copy is built at
    /// the end, and the end then advances by 8.
    /// </summary>
    internal unsafe static void cdq(fv* o, fx* _Val)
    {

        // The current end is captured before any growth, because it is needed to test whether _Val
        // points into this buffer.
        uint last = (uint)(*(int*)((byte*)o + 4));
        // Checks whether _Val lies inside [first, end). If so, it is an element of this buffer and
        // could move when cdt grows it.
        bool inside = (uint)_Val < last && (uint)(*(int*)o) <= (uint)_Val;
        if (inside)
        {
            // Stores the position as an index rather than a pointer, so it survives a move.
            // Example: first 0x1000 and _Val 0x1010 give index 2, and after growth the source
            // becomes the new first + 16.
            uint index = (uint)((int)_Val - *(int*)o >> 3);
            // The buffer is full when end equals the end of capacity.
            if ((int)last == *(int*)((byte*)o + 8))
                cdt(o, 1);
            // The destination and source are re-read from words 4 and 0 instead of using last or
            // _Val, because cdt may have moved the storage.
            cdx((fz*)((byte*)o + 12), (fx*)(*(int*)((byte*)o + 4)), (fx*)((int)(index * 8) + *(int*)o));
            *(int*)((byte*)o + 4) += 8;
        }
        else
        {
            // _Val is outside the buffer, so the pointer stays valid even if cdt moves the
            // storage.
            if ((int)last == *(int*)((byte*)o + 8))
                cdt(o, 1);
            // Constructs the copy at the current end, re-read after any growth.
            cef((fx*)(*(int*)((byte*)o + 4)), _Val);
            *(int*)((byte*)o + 4) += 8;
        }
    }

    internal unsafe static void cdr(fx* o)
    {

        cdu((gb*)o);

    }

    /// <summary>
    /// Releases a block of elements by passing _Ptr to delete.
    /// </summary>
    internal unsafe static void cdw(fz* o, fx* _Ptr, uint count)
    {

        delete((void*)_Ptr);

    }

    /// <summary>
    /// Copy-constructs one element at _Pdest from _Src. The destination is zeroed first, so it ends
    /// up empty {0, 0} when the source has no count block or when ceu(refs) returns false.
    /// Otherwise ceb fills in the pointer and count block. Example: a source {P, null} yields {0,
    /// 0}.
    /// </summary>
    internal unsafe static void cdx(fz* _Alval, fx* _Pdest, fx* _Src)
    {

        _Ref_count_base* refs;
        CClassDataProxy* ptr;
        fx* target = _Pdest;
        bool completed = false;
        try
        {
            // A null destination means there is nothing to construct, so the routine returns right
            // away.
            if (_Pdest == null)
            {
                completed = true;
                return;
            }
            *(int*)_Pdest = 0;
            *(int*)((byte*)_Pdest + 4) = 0;
            // Word 4 of an element is its count block and word 0 is the object pointer.
            refs = (_Ref_count_base*)(*(int*)((byte*)_Src + 4));
            ptr = (CClassDataProxy*)(*(int*)_Src);
            if (refs == null)
            {
                completed = true;
                return;
            }
            if (!ceu(refs))
            {
                completed = true;
                return;
            }
            // Only reached with a non-null count block that ceu accepted.
            ceb((gb*)_Pdest, ptr, refs);
            completed = true;
        }
        finally
        {
            // completed stays false only when an exception escaped the try block; in that case the
            // target is passed to delete.
            if (!completed)
            {
                delete((void*)target, (void*)_Pdest);
            }
        }

    }

    /// <summary>
    /// Passes [_First, _Last), the destination _Ptr and the allocator at offset 12 to cer with a
    /// non-scalar pointer tag, and returns what cer returns.
    /// </summary>
    internal unsafe static fx* cdy(fv* o, fx* _First, fx* _Last, fx* _Ptr)
    {

        _Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
        return cer(_First, _Last, _Ptr, (fz*)((byte*)o + 12), 0, tag);

    }

    /// <summary>
    /// Same construction as cdx, without an allocator argument: it zeroes _Ptr, leaves it empty
    /// when the source has no count block or ceu rejects it, and otherwise calls ceb.
    /// </summary>
    internal unsafe static void cef(fx* _Ptr, fx* _Val)
    {

        _Ref_count_base* refs;
        CClassDataProxy* ptr;
        fx* target;
        void* place = (void*)_Ptr;
        target = _Ptr;
        bool completed = false;
        try
        {
            if (_Ptr == null)
            {
                completed = true;
                return;
            }
            *(int*)_Ptr = 0;
            *(int*)((byte*)_Ptr + 4) = 0;
            // Same element layout: word 4 is the count block and word 0 is the pointer.
            refs = (_Ref_count_base*)(*(int*)((byte*)_Val + 4));
            ptr = (CClassDataProxy*)(*(int*)_Val);
            if (refs == null)
            {
                completed = true;
                return;
            }
            if (!ceu(refs))
            {
                completed = true;
                return;
            }
            ceb((gb*)_Ptr, ptr, refs);
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete((void*)target, place);
            }
        }

    }

    /// <summary>
    /// Empties the buffer. When storage exists, it calls euc on the header, passes every element in
    /// [first, end) to cee with the allocator, and then frees the storage. All three words are then
    /// zeroed, so a later call sees an empty buffer and skips the teardown.
    /// </summary>
    internal unsafe static void* ceg(fv* o, uint flags)
    {

        if (*(int*)o != 0)
        {
            euc((_Container_base0*)o);
            _Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
            cee((fx*)(*(int*)o), (fx*)(*(int*)((byte*)o + 4)), (fz*)((byte*)o + 12), tag);
            delete((void*)(*(int*)o));
        }
        *(int*)o = 0;
        *(int*)((byte*)o + 4) = 0;
        *(int*)((byte*)o + 8) = 0;
        // Bit 0 of flags also frees o itself. Example: flags 1 releases the object, while flags 0
        // only empties it; o is returned in both cases.
        if ((flags & 1u) != 0)
        {
            delete((void*)o);
        }
        return (void*)o;

    }

}
