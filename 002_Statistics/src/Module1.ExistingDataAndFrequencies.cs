/*
 * Bridges native proxy objects to managed statistics objects, and manages native vectors of
 * shared-pointer elements for three element kinds. Each accessor reads the word at offset 4 of a
 * native proxy and passes it to bjs. It casts the result to the managed type and then reads or
 * writes one property, so the cast throws InvalidCastException if bjs returns another type. The
 * vector helpers treat a vector as begin, end and limit words at offsets 0, 4 and 8, with
 * allocator state at offset 12. Each element is 8 bytes: an object pointer at offset 0 and a
 * reference-count block at offset 4. The PushBack methods build new elements with the matching
 * construct helpers, and the Delete and Release methods tear the storage down.
 */
using Dorlania.CYTETEC.Common.Proxy;
using Dorlania.CYTETEC.PrintCreator.Statistics;
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns whatever bjz yields when given the caller's int buffer, its length and the managed
    /// AddCellInfo value; buffLength is passed on without any check in this method.
    /// </summary>
    internal static unsafe int GetDataDispAddCellInfo(CDataDispProxy* o, int* addCellInfo, int buffLength)
    {
        // Offset 4 of every proxy in this file holds the word handed to bjs; the result is cast to
        // the expected managed type on each call, so nothing is cached.
        DataDisp managedObject = (DataDisp) bjs((n*) ((byte*) o + 4));
        return bjz(addCellInfo, buffLength, managedObject.AddCellInfo);
    }
    /// <summary>
    /// Replaces AddCellInfo with the value bka builds from the native pointer and length, so later
    /// calls to GetDataDispAddCellInfo see the new contents.
    /// </summary>
    internal static unsafe void SetDataDispAddCellInfo(CDataDispProxy* o, int* addCellInfo, int length)
    {
        DataDisp managedObject = (DataDisp) bjs((n*) ((byte*) o + 4));
        managedObject.AddCellInfo = bka(addCellInfo, length);
    }

    /// <summary>
    /// Works like a native assignment operator: both proxies are viewed as CManagedObjectProxy for
    /// ddu, and o is returned so assignments can be chained.
    /// </summary>
    internal static unsafe CDataTableMainProxy* AssignDataTableMain(CDataTableMainProxy* o, CDataTableMainProxy* r)
    {
        ddu((CManagedObjectProxy*) o, (CManagedObjectProxy*) r);
        return o;
    }
    /// <summary>
    /// Shows the managed dialog over the native owner window and maps its nullable result to a
    /// native code: true gives 1, while false and null both give 2.
    /// </summary>
    internal static unsafe uint ShowDataTableMainDialog(CDataTableMainProxy* o, HWND__* hwndOwner)
    {
        // The HWND is only wrapped in an IntPtr; the window itself stays with the native caller.
        IntPtr wnd = new IntPtr((void*) hwndOwner);
        DataTableMain managedObject = (DataTableMain) bjs((n*) ((byte*) o + 4));
        // A bool? equals true only when it has a value and that value is true, so a dialog closed
        // without a result falls through to 2.
        bool? nullable = managedObject.ShowDialog(wnd);
        if (nullable == true)
        {
            return 1;
        }
        return 2;
    }
    /// <summary>
    /// Subscribes a delegate held by a native handler proxy to CheckCommand; the delegate is found
    /// through offset 4 of its own proxy, the same way the dialog is.
    /// </summary>
    internal static unsafe void AddDataTableCheckCommand(CDataTableMainProxy* o, CDataTableCheckCommandEventHandlerProxy* checkCommandEventHandler)
    {
        EventHandler<CheckCommandEventArgs<DataTableObjectData>> handler = (EventHandler<CheckCommandEventArgs<DataTableObjectData>>) bjs((n*) ((byte*) checkCommandEventHandler + 4));
        DataTableMain managedObject = (DataTableMain) bjs((n*) ((byte*) o + 4));
        managedObject.CheckCommand += handler;
    }
    /// <summary>
    /// Unsubscribes by delegate equality; if the resolved handler was never added, -= leaves the
    /// invocation list unchanged, so each call must pair with AddDataTableCheckCommand using the
    /// same handler proxy.
    /// </summary>
    internal static unsafe void RemoveDataTableCheckCommand(CDataTableMainProxy* o, CDataTableCheckCommandEventHandlerProxy* checkCommandEventHandler)
    {
        EventHandler<CheckCommandEventArgs<DataTableObjectData>> handler = (EventHandler<CheckCommandEventArgs<DataTableObjectData>>) bjs((n*) ((byte*) checkCommandEventHandler + 4));
        DataTableMain managedObject = (DataTableMain) bjs((n*) ((byte*) o + 4));
        managedObject.CheckCommand -= handler;
    }
    /// <summary>
    /// The std.tr1.gz pointer is reinterpreted as std.tr1.ha for cla; the cast changes only the
    /// static type, not the address.
    /// </summary>
    internal static unsafe void ReleaseDataTableMainPointer(std.tr1.gz* o)
    {
        cla((std.tr1.ha*) o);
    }

    /// <summary>
    /// The decimal digit count crosses as a raw int, with no range check in either direction.
    /// </summary>
    internal static unsafe int GetDialogDecimalDigit(CDialogCommonParamProxy* o)
    {
        DialogCommonParam managedObject = (DialogCommonParam) bjs((n*) ((byte*) o + 4));
        return managedObject.DecimalDigit;
    }
    internal static unsafe void SetDialogDecimalDigit(CDialogCommonParamProxy* o, int decimalDigit)
    {
        DialogCommonParam managedObject = (DialogCommonParam) bjs((n*) ((byte*) o + 4));
        managedObject.DecimalDigit = decimalDigit;
    }
    /// <summary>
    /// CalcType crosses the boundary as its underlying int.
    /// </summary>
    internal static unsafe int GetDialogCalcType(CDialogCommonParamProxy* o)
    {
        DialogCommonParam managedObject = (DialogCommonParam) bjs((n*) ((byte*) o + 4));
        return (int) managedObject.CalcType;
    }
    /// <summary>
    /// Casting an int to DialogCommonParam.CalcValueType does not check that the value is a defined
    /// member, so any int is stored and later returned unchanged by GetDialogCalcType.
    /// </summary>
    internal static unsafe void SetDialogCalcType(CDialogCommonParamProxy* o, int calcType)
    {
        DialogCommonParam managedObject = (DialogCommonParam) bjs((n*) ((byte*) o + 4));
        managedObject.CalcType = (DialogCommonParam.CalcValueType) calcType;
    }
    /// <summary>
    /// This and the next three Release helpers reinterpret their argument's pointer type and
    /// forward it to one call each (clz, cma, cmb, cmc); the casts keep the address.
    /// </summary>
    internal static unsafe void ReleaseDialogCommonParamPointer(std.tr1.hc* o)
    {
        clz((std.tr1.hg*) o);
    }
    internal static unsafe void ReleaseDialogCommonParamWeakPointer(std.tr1.hd* o)
    {
        cma((std.tr1.hh*) o);
    }
    internal static unsafe void ReleaseCheckCommandEventArgsPointer(std.tr1.he* o)
    {
        cmb((std.tr1.hi*) o);
    }
    internal static unsafe void ReleaseCheckCommandEventArgsWeakPointer(std.tr1.hf* o)
    {
        cmc((std.tr1.hj*) o);
    }

    /// <summary>
    /// Getter and setter pairs for the class bounds follow; each call resolves the
    /// ExistingClassData again.
    /// </summary>
    internal static unsafe double GetExistingClassMinVal(CExistingClassDataProxy* o)
    {
        return ((ExistingClassData) bjs((n*) ((byte*) o + 4))).ClassMinVal;
    }
    /// <summary>
    /// Writes the lower bound only; this method does not compare it with ClassMaxVal or ClassRange.
    /// </summary>
    internal static unsafe void SetExistingClassMinVal(CExistingClassDataProxy* o, double classMinVal)
    {
        ((ExistingClassData) bjs((n*) ((byte*) o + 4))).ClassMinVal = classMinVal;
    }
    internal static unsafe double GetExistingClassMaxVal(CExistingClassDataProxy* o)
    {
        return ((ExistingClassData) bjs((n*) ((byte*) o + 4))).ClassMaxVal;
    }
    internal static unsafe void SetExistingClassMaxVal(CExistingClassDataProxy* o, double classMaxVal)
    {
        ((ExistingClassData) bjs((n*) ((byte*) o + 4))).ClassMaxVal = classMaxVal;
    }
    /// <summary>
    /// ClassRange is stored on its own here; nothing in this bridge derives it from the min and max
    /// values.
    /// </summary>
    internal static unsafe double GetExistingClassRange(CExistingClassDataProxy* o)
    {
        return ((ExistingClassData) bjs((n*) ((byte*) o + 4))).ClassRange;
    }
    internal static unsafe void SetExistingClassRange(CExistingClassDataProxy* o, double classRange)
    {
        ((ExistingClassData) bjs((n*) ((byte*) o + 4))).ClassRange = classRange;
    }
    /// <summary>
    /// U1 marshals the bool as a single byte, matching a one-byte native bool rather than a
    /// four-byte BOOL.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetExistingClassDiscrete(CExistingClassDataProxy* o)
    {
        return ((ExistingClassData) bjs((n*) ((byte*) o + 4))).Discrete;
    }
    /// <summary>
    /// The parameter is also marshalled as U1, matching the getter.
    /// </summary>
    internal static unsafe void SetExistingClassDiscrete(CExistingClassDataProxy* o, [MarshalAs(UnmanagedType.U1)] bool discrete)
    {
        ((ExistingClassData) bjs((n*) ((byte*) o + 4))).Discrete = discrete;
    }
    internal static unsafe void ReleaseExistingClassDataPointer(std.tr1.hq* o)
    {
        cnu((std.tr1.hw*) o);
    }
    /// <summary>
    /// Appends a copy of *_Val to an ExistingData vector in the manner of std::vector::push_back,
    /// including the case where _Val points into the vector itself.
    /// </summary>
    internal static unsafe void PushBackExistingData(std.hr* o, std.tr1.ht* _Val)
    {
        // num is the end word captured before cnv can run.
        uint num = (uint) *(int*) ((byte*) o + 4);
        // A source inside [begin, end) may not stay at the same address across cnv, so its
        // position is saved as an index rather than a pointer.
        if (((uint) _Val < num) && ((uint) *(int*) o <= (uint) _Val))
        {
            // Elements are 8 bytes, so the index is the byte offset shifted right by 3: with begin
            // 0x1000 and _Val 0x1018 the index is 3, and the source is later found at the current
            // begin plus 24.
            uint num2 = (uint) (((int) _Val - *(int*) o) >> 3);
            // When end equals the word at offset 8 there is no free slot, so cnv is called with 1
            // before anything is written past end.
            if ((int) num == *(int*) ((byte*) o + 8))
            {
                cnv(o, 1);
            }
            // The destination is the end word read after cnv, and the source is recomputed from
            // the begin word read after cnv.
            CopyConstructExistingData((std.hv*) ((byte*) o + 12), (std.tr1.ht*) *(int*) ((byte*) o + 4), (std.tr1.ht*) ((int) (num2 * 8) + *(int*) o));
            *(int*) ((byte*) o + 4) = *(int*) ((byte*) o + 4) + 8;
        }
        else
        {
            // _Val lies outside the vector, so its address needs no recalculation and is used
            // directly.
            if ((int) num == *(int*) ((byte*) o + 8))
            {
                cnv(o, 1);
            }
            // Constructs at the end slot; end then advances by 8 bytes, one element.
            ConstructExistingDataAt((std.tr1.ht*) *(int*) ((byte*) o + 4), _Val);
            *(int*) ((byte*) o + 4) = *(int*) ((byte*) o + 4) + 8;
        }
    }
    /// <summary>
    /// Forwards a single element to cnw with a reinterpreted pointer type.
    /// </summary>
    internal static unsafe void ReleaseExistingDataPointer(std.tr1.ht* o)
    {
        cnw((std.tr1.hx*) o);
    }
    /// <summary>
    /// Frees the element memory with delete; the allocator pointer and count arguments are not
    /// used.
    /// </summary>
    internal static unsafe void DestroyExistingDataElement(std.hv* _Alval, std.tr1.ht* _Ptr, uint __unnamed001)
    {
        delete((void*) _Ptr);
    }
    /// <summary>
    /// Copy-constructs a shared-pointer element at _Pdest from _Src. The destination is cleared
    /// first, and ownership is shared only when _Src has a control block and ceu returns true for
    /// it.
    /// </summary>
    internal static unsafe void CopyConstructExistingData(std.hv* _Alval, std.tr1.ht* _Pdest, std.tr1.ht* _Src)
    {
        bool constructed = false;
        try
        {
            // A null destination is skipped, yet constructed is still set, so the finally block
            // frees nothing.
            if (_Pdest != null)
            {
                *(int*) _Pdest = 0;
                *(int*) ((byte*) _Pdest + 4) = 0;
                // The control block is read from offset 4 of the source element and the object
                // pointer from offset 0.
                std.tr1._Ref_count_base* o = (std.tr1._Ref_count_base*) *(int*) ((byte*) _Src + 4);
                CExistingDataProxy* r = (CExistingDataProxy*) *(int*) _Src;
                // With no control block, or when ceu returns false, the destination stays as two
                // zero words, an empty element.
                if ((o != null) && ceu(o))
                {
                    // coc receives the destination together with the pointer and control block
                    // read from _Src.
                    coc((std.tr1.hx*) _Pdest, r, o);
                }
            }
            constructed = true;
        }
        finally
        {
            // Reached only when an exception left the try block before constructed was set; the
            // destination is released with the two-argument delete, and the exception keeps
            // propagating.
            if (!constructed)
            {
                delete((void*) _Pdest, (void*) _Pdest);
            }
        }
    }
    /// <summary>
    /// Copies [_First, _Last) to _Ptr through cos, using the allocator state at offset 12 of the
    /// vector, and returns the pointer cos gives back.
    /// </summary>
    internal static unsafe std.tr1.ht* CopyExistingDataRange(std.hr* o, std.tr1.ht* _First, std.tr1.ht* _Last, std.tr1.ht* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return cos(_First, _Last, _Ptr, (std.hv*) ((byte*) o + 12), 0, tag);
    }
    /// <summary>
    /// Same steps as CopyConstructExistingData, but for the end slot during push_back; buf and
    /// srcObj both hold _Ptr, so the cleanup delete receives the same address twice.
    /// </summary>
    internal static unsafe void ConstructExistingDataAt(std.tr1.ht* _Ptr, std.tr1.ht* _Val)
    {
        void* buf = (void*) _Ptr;
        std.tr1.ht* srcObj = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*) _Ptr = 0;
                *(int*) ((byte*) _Ptr + 4) = 0;
                // In this file this helper is called only from the push_back branch where _Val
                // lies outside the vector.
                std.tr1._Ref_count_base* o = (std.tr1._Ref_count_base*) *(int*) ((byte*) _Val + 4);
                CExistingDataProxy* r = (CExistingDataProxy*) *(int*) _Val;
                if ((o != null) && ceu(o))
                {
                    coc((std.tr1.hx*) _Ptr, r, o);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) srcObj, buf);
            }
        }
    }
    /// <summary>
    /// Clears an ExistingData vector. If begin is set, euc runs on the container, cof processes
    /// [begin, end) with the allocator at offset 12, and the buffer is freed. Begin, end and the
    /// offset-8 word are then zeroed.
    /// </summary>
    internal static unsafe void* DeleteExistingDataVector(std.hr* o, uint r)
    {
        // A vector whose begin is null skips the per-element work but still has its three words
        // zeroed.
        if (*(int*) o != 0)
        {
            euc((std._Container_base0*) o);
            std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
            cof((std.tr1.ht*) *(int*) o, (std.tr1.ht*) *(int*) ((byte*) o + 4), (std.hv*) ((byte*) o + 12), tag);
            delete((void*) *(int*) o);
        }
        *(int*) o = 0;
        *(int*) ((byte*) o + 4) = 0;
        *(int*) ((byte*) o + 8) = 0;
        // Bit 0 of r decides whether the vector object itself is freed: r = 1 deletes o after
        // clearing it, r = 0 only clears it, and higher bits are ignored.
        if ((r & 1) != 0)
        {
            delete((void*) o);
        }
        // When bit 0 of r was set, o has been deleted, so callers must not dereference the
        // returned pointer.
        return (void*) o;
    }

    /// <summary>
    /// Tears down the vector whose pointer is stored at offset 12 of o, using the same steps as
    /// DeleteExistingDataVector with bit 0 set; it does nothing when that pointer is null.
    /// </summary>
    internal static unsafe void ReleaseExistingDataList(std.tr1.hy* o)
    {
        std.hr* ptr = (std.hr*) *(int*) ((byte*) o + 12);
        if (ptr != null)
        {
            if (*(int*) ptr != 0)
            {
                euc((std._Container_base0*) ptr);
                std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
                cof((std.tr1.ht*) *(int*) ptr, (std.tr1.ht*) *(int*) ((byte*) ptr + 4), (std.hv*) ((byte*) ptr + 12), tag);
                delete((void*) *(int*) ptr);
            }
            *(int*) ptr = 0;
            *(int*) ((byte*) ptr + 4) = 0;
            *(int*) ((byte*) ptr + 8) = 0;
            // The vector object is always freed here, but the word at offset 12 of o keeps its old
            // value.
            delete((void*) ptr);
        }
    }
    /// <summary>
    /// Moves an element without touching its reference count: the destination is zeroed and then
    /// swapped word by word with _Src, so _Src ends up empty and _Pdest holds what _Src held.
    /// </summary>
    internal static unsafe void MoveConstructExistingData(std.hv* _Alval, std.tr1.ht* _Pdest, std.tr1.ht* _Src)
    {
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*) _Pdest = 0;
                std.tr1.ht* ptrPtr2 = (std.tr1.ht*) ((byte*) _Pdest + 4);
                *(int*) ptrPtr2 = 0;
                // When _Pdest and _Src are the same address, the zeroing above has already cleared
                // that element and the swap is skipped, so the element ends up empty.
                if (_Pdest != _Src)
                {
                    std.tr1._Ref_count_base** ptr = (std.tr1._Ref_count_base**) ptrPtr2;
                    // _Right holds the destination's control-block word, which is zero at this
                    // point, so _Src's control-block word becomes zero.
                    int _Right = *(int*) ptr;
                    *(int*) ptr = *(int*) ((byte*) _Src + 4);
                    *(int*) ((byte*) _Src + 4) = _Right;
                    // The object pointer is swapped the same way, leaving _Src's pointer zero.
                    int _Ptr = *(int*) _Pdest;
                    *(int*) _Pdest = *(int*) _Src;
                    *(int*) _Src = _Ptr;
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) _Pdest, (void*) _Pdest);
            }
        }
    }
    /// <summary>
    /// DataType crosses as a plain int in both directions.
    /// </summary>
    internal static unsafe int GetExistingDataType(CExistingDataProxy* o)
    {
        return ((ExistingData) bjs((n*) ((byte*) o + 4))).DataType;
    }
    internal static unsafe void SetExistingDataType(CExistingDataProxy* o, int dataType)
    {
        ((ExistingData) bjs((n*) ((byte*) o + 4))).DataType = dataType;
    }
    /// <summary>
    /// Builds a managed string with bgs from the results of etr and ets (the latter cast to uint)
    /// on the ATL string, and stores it as ObjectName.
    /// </summary>
    internal static unsafe void SetExistingDataObjectName(CExistingDataProxy* o, ATL.l* objectName)
    {
        string str = bgs(etr((ATL.ag*) objectName), (uint) ets((ATL.ag*) objectName));
        ((ExistingData) bjs((n*) ((byte*) o + 4))).ObjectName = str;
    }
    /// <summary>
    /// Uses the same string conversion as SetExistingDataObjectName and stores the result as
    /// DispSize.
    /// </summary>
    internal static unsafe void SetFontSizeDispSize(CFontSizePairProxy* o, ATL.l* dispSize)
    {
        string str = bgs(etr((ATL.ag*) dispSize), (uint) ets((ATL.ag*) dispSize));
        ((FontSizePair) bjs((n*) ((byte*) o + 4))).DispSize = str;
    }
    /// <summary>
    /// Value is a float on both sides, so no conversion happens.
    /// </summary>
    internal static unsafe float GetFontSizeValue(CFontSizePairProxy* o)
    {
        return ((FontSizePair) bjs((n*) ((byte*) o + 4))).Value;
    }
    internal static unsafe void SetFontSizeValue(CFontSizePairProxy* o, float value)
    {
        ((FontSizePair) bjs((n*) ((byte*) o + 4))).Value = value;
    }
    /// <summary>
    /// Uses the same ATL-to-managed string conversion and stores the result as FrequenciesName.
    /// </summary>
    internal static unsafe void SetFrequenciesName(CFrequenciesProxy* o, ATL.l* frequenciesName)
    {
        string str = bgs(etr((ATL.ag*) frequenciesName), (uint) ets((ATL.ag*) frequenciesName));
        ((Frequencies) bjs((n*) ((byte*) o + 4))).FrequenciesName = str;
    }
    /// <summary>
    /// Forwards to cpp with the pointer reinterpreted; ReleaseFrequencyElement follows the same
    /// pattern through cpr.
    /// </summary>
    internal static unsafe void ReleaseFrequencyPointer(std.tr1.ib* o)
    {
        cpp((std.tr1.ii*) o);
    }
    /// <summary>
    /// Push_back for Frequency elements, with the same 8-byte layout, alias handling and full-slot
    /// check as PushBackExistingData. cpq is called when full, and CopyConstructFrequency or
    /// ConstructFrequencyAt builds the element.
    /// </summary>
    internal static unsafe void PushBackFrequency(std.ic* o, std.tr1.ie* _Val)
    {
        uint num = (uint) *(int*) ((byte*) o + 4);
        // A source inside [begin, end) is saved as an index so it can be found again after cpq.
        if (((uint) _Val < num) && ((uint) *(int*) o <= (uint) _Val))
        {
            // Example: begin 0x2000 and _Val 0x2008 give index 1, so the source is the current
            // begin plus 8.
            uint num2 = (uint) (((int) _Val - *(int*) o) >> 3);
            if ((int) num == *(int*) ((byte*) o + 8))
            {
                cpq(o, 1);
            }
            // The destination is the end word read again after cpq.
            CopyConstructFrequency((std.ih*) ((byte*) o + 12), (std.tr1.ie*) *(int*) ((byte*) o + 4), (std.tr1.ie*) ((int) (num2 * 8) + *(int*) o));
            *(int*) ((byte*) o + 4) = *(int*) ((byte*) o + 4) + 8;
        }
        else
        {
            if ((int) num == *(int*) ((byte*) o + 8))
            {
                cpq(o, 1);
            }
            // _Val lies outside the vector and is read in place.
            ConstructFrequencyAt((std.tr1.ie*) *(int*) ((byte*) o + 4), _Val);
            *(int*) ((byte*) o + 4) = *(int*) ((byte*) o + 4) + 8;
        }
    }
    /// <summary>
    /// Forwards one Frequency element to cpr.
    /// </summary>
    internal static unsafe void ReleaseFrequencyElement(std.tr1.ie* o)
    {
        cpr((std.tr1.ij*) o);
    }
    /// <summary>
    /// Frees the element memory; the allocator and count arguments are ignored.
    /// </summary>
    internal static unsafe void DestroyFrequencyElement(std.ih* _Alval, std.tr1.ie* _Ptr, uint __unnamed001)
    {
        delete((void*) _Ptr);
    }
    /// <summary>
    /// Same copy steps as CopyConstructExistingData, with cpx sharing a CFrequencyProxy pointer and
    /// its control block.
    /// </summary>
    internal static unsafe void CopyConstructFrequency(std.ih* _Alval, std.tr1.ie* _Pdest, std.tr1.ie* _Src)
    {
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*) _Pdest = 0;
                *(int*) ((byte*) _Pdest + 4) = 0;
                std.tr1._Ref_count_base* o = (std.tr1._Ref_count_base*) *(int*) ((byte*) _Src + 4);
                CFrequencyProxy* r = (CFrequencyProxy*) *(int*) _Src;
                // A missing control block, or a false result from ceu, leaves _Pdest as an empty
                // element.
                if ((o != null) && ceu(o))
                {
                    cpx((std.tr1.ij*) _Pdest, r, o);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // Runs only if an exception escaped before constructed was set.
                delete((void*) _Pdest, (void*) _Pdest);
            }
        }
    }
    /// <summary>
    /// Range copy through cqn, using the allocator state at offset 12.
    /// </summary>
    internal static unsafe std.tr1.ie* CopyFrequencyRange(std.ic* o, std.tr1.ie* _First, std.tr1.ie* _Last, std.tr1.ie* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return cqn(_First, _Last, _Ptr, (std.ih*) ((byte*) o + 12), 0, tag);
    }
    /// <summary>
    /// Builds the end slot for PushBackFrequency from _Val; on an exception the cleanup passes _Ptr
    /// twice to delete.
    /// </summary>
    internal static unsafe void ConstructFrequencyAt(std.tr1.ie* _Ptr, std.tr1.ie* _Val)
    {
        void* buf = (void*) _Ptr;
        std.tr1.ie* srcObj = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*) _Ptr = 0;
                *(int*) ((byte*) _Ptr + 4) = 0;
                std.tr1._Ref_count_base* o = (std.tr1._Ref_count_base*) *(int*) ((byte*) _Val + 4);
                CFrequencyProxy* r = (CFrequencyProxy*) *(int*) _Val;
                if ((o != null) && ceu(o))
                {
                    cpx((std.tr1.ij*) _Ptr, r, o);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) srcObj, buf);
            }
        }
    }
    /// <summary>
    /// Same teardown as DeleteExistingDataVector, with cqa processing the Frequency elements; bit 0
    /// of r again decides whether o is freed.
    /// </summary>
    internal static unsafe void* DeleteFrequencyVector(std.ic* o, uint r)
    {
        if (*(int*) o != 0)
        {
            euc((std._Container_base0*) o);
            std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
            cqa((std.tr1.ie*) *(int*) o, (std.tr1.ie*) *(int*) ((byte*) o + 4), (std.ih*) ((byte*) o + 12), tag);
            delete((void*) *(int*) o);
        }
        *(int*) o = 0;
        *(int*) ((byte*) o + 4) = 0;
        *(int*) ((byte*) o + 8) = 0;
        if ((r & 1) != 0)
        {
            delete((void*) o);
        }
        return (void*) o;
    }

    /// <summary>
    /// Frees the Frequency vector referenced at offset 12 of o and skips everything when that word
    /// is null; the word itself is left unchanged.
    /// </summary>
    internal static unsafe void ReleaseFrequencyList(std.tr1.ik* o)
    {
        std.ic* ptr = (std.ic*) *(int*) ((byte*) o + 12);
        if (ptr != null)
        {
            if (*(int*) ptr != 0)
            {
                euc((std._Container_base0*) ptr);
                std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
                cqa((std.tr1.ie*) *(int*) ptr, (std.tr1.ie*) *(int*) ((byte*) ptr + 4), (std.ih*) ((byte*) ptr + 12), tag);
                delete((void*) *(int*) ptr);
            }
            *(int*) ptr = 0;
            *(int*) ((byte*) ptr + 4) = 0;
            *(int*) ((byte*) ptr + 8) = 0;
            delete((void*) ptr);
        }
    }
    /// <summary>
    /// Moves by swapping, as in MoveConstructFrequency's ExistingData counterpart: _Src is left
    /// with zero words and no reference count changes.
    /// </summary>
    internal static unsafe void MoveConstructFrequency(std.ih* _Alval, std.tr1.ie* _Pdest, std.tr1.ie* _Src)
    {
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*) _Pdest = 0;
                std.tr1.ie* ptrPtr2 = (std.tr1.ie*) ((byte*) _Pdest + 4);
                *(int*) ptrPtr2 = 0;
                // If _Pdest and _Src are the same address, the element is left cleared.
                if (_Pdest != _Src)
                {
                    std.tr1._Ref_count_base** ptr = (std.tr1._Ref_count_base**) ptrPtr2;
                    int _Right = *(int*) ptr;
                    *(int*) ptr = *(int*) ((byte*) _Src + 4);
                    *(int*) ((byte*) _Src + 4) = _Right;
                    int _Ptr = *(int*) _Pdest;
                    *(int*) _Pdest = *(int*) _Src;
                    *(int*) _Src = _Ptr;
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) _Pdest, (void*) _Pdest);
            }
        }
    }
    /// <summary>
    /// Converts the ATL string with bgs and stores it as FrequencyDataName.
    /// </summary>
    internal static unsafe void SetFrequencyDataName(CFrequencyDataProxy* o, ATL.l* frequencyDataName)
    {
        string str = bgs(etr((ATL.ag*) frequencyDataName), (uint) ets((ATL.ag*) frequencyDataName));
        ((FrequencyData) bjs((n*) ((byte*) o + 4))).FrequencyDataName = str;
    }
    /// <summary>
    /// Forwards to cqz with the pointer reinterpreted.
    /// </summary>
    internal static unsafe void ReleaseFrequencyDataPointer(std.tr1.im* o)
    {
        cqz((std.tr1.it*) o);
    }
    /// <summary>
    /// Push_back for Frequencies elements (CFrequenciesProxy); cra is called when the end word
    /// reaches the offset-8 word.
    /// </summary>
    internal static unsafe void PushBackFrequencies(std.io* o, std.tr1.hf* _Val)
    {
        uint num = (uint) *(int*) ((byte*) o + 4);
        // A source inside the vector is saved as an 8-byte index before cra can run.
        if (((uint) _Val < num) && ((uint) *(int*) o <= (uint) _Val))
        {
            uint num2 = (uint) (((int) _Val - *(int*) o) >> 3);
            if ((int) num == *(int*) ((byte*) o + 8))
            {
                cra(o, 1);
            }
            // Copies from begin plus index times 8 into the end slot; end then advances by 8.
            CopyConstructFrequencies((std.ir*) ((byte*) o + 12), (std.tr1.hf*) *(int*) ((byte*) o + 4), (std.tr1.hf*) ((int) (num2 * 8) + *(int*) o));
            *(int*) ((byte*) o + 4) = *(int*) ((byte*) o + 4) + 8;
        }
        else
        {
            if ((int) num == *(int*) ((byte*) o + 8))
            {
                cra(o, 1);
            }
            // A source outside the vector is copied into the end slot directly.
            ConstructFrequenciesAt((std.tr1.hf*) *(int*) ((byte*) o + 4), _Val);
            *(int*) ((byte*) o + 4) = *(int*) ((byte*) o + 4) + 8;
        }
    }
    /// <summary>
    /// Frees the element; the other arguments are ignored.
    /// </summary>
    internal static unsafe void DestroyFrequenciesElement(std.ir* _Alval, std.tr1.hf* _Ptr, uint __unnamed001)
    {
        delete((void*) _Ptr);
    }
    /// <summary>
    /// Copy-construct for Frequencies elements, sharing through cne when a control block exists and
    /// ceu returns true for it.
    /// </summary>
    internal static unsafe void CopyConstructFrequencies(std.ir* _Alval, std.tr1.hf* _Pdest, std.tr1.hf* _Src)
    {
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*) _Pdest = 0;
                *(int*) ((byte*) _Pdest + 4) = 0;
                std.tr1._Ref_count_base* o = (std.tr1._Ref_count_base*) *(int*) ((byte*) _Src + 4);
                CFrequenciesProxy* r = (CFrequenciesProxy*) *(int*) _Src;
                // With no control block, or when ceu returns false, the destination stays empty.
                if ((o != null) && ceu(o))
                {
                    cne((std.tr1.hj*) _Pdest, r, o);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) _Pdest, (void*) _Pdest);
            }
        }
    }
    /// <summary>
    /// Range copy through crp, using the allocator at offset 12.
    /// </summary>
    internal static unsafe std.tr1.hf* CopyFrequenciesRange(std.io* o, std.tr1.hf* _First, std.tr1.hf* _Last, std.tr1.hf* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return crp(_First, _Last, _Ptr, (std.ir*) ((byte*) o + 12), 0, tag);
    }
    /// <summary>
    /// Builds the end slot for PushBackFrequencies; the cleanup delete receives _Ptr twice.
    /// </summary>
    internal static unsafe void ConstructFrequenciesAt(std.tr1.hf* _Ptr, std.tr1.hf* _Val)
    {
        void* buf = (void*) _Ptr;
        std.tr1.hf* srcObj = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*) _Ptr = 0;
                *(int*) ((byte*) _Ptr + 4) = 0;
                std.tr1._Ref_count_base* o = (std.tr1._Ref_count_base*) *(int*) ((byte*) _Val + 4);
                CFrequenciesProxy* r = (CFrequenciesProxy*) *(int*) _Val;
                if ((o != null) && ceu(o))
                {
                    cne((std.tr1.hj*) _Ptr, r, o);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) srcObj, buf);
            }
        }
    }
    /// <summary>
    /// Teardown for a Frequencies vector, with crh processing the elements and bit 0 of r deciding
    /// whether o is freed.
    /// </summary>
    internal static unsafe void* DeleteFrequenciesVector(std.io* o, uint r)
    {
        if (*(int*) o != 0)
        {
            euc((std._Container_base0*) o);
            std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
            crh((std.tr1.hf*) *(int*) o, (std.tr1.hf*) *(int*) ((byte*) o + 4), (std.ir*) ((byte*) o + 12), tag);
            delete((void*) *(int*) o);
        }
        *(int*) o = 0;
        *(int*) ((byte*) o + 4) = 0;
        *(int*) ((byte*) o + 8) = 0;
        if ((r & 1) != 0)
        {
            delete((void*) o);
        }
        return (void*) o;
    }

    /// <summary>
    /// Frees the Frequencies vector referenced at offset 12 of o when that word is non-null; the
    /// word itself is not cleared.
    /// </summary>
    internal static unsafe void ReleaseFrequenciesList(std.tr1.iu* o)
    {
        std.io* ptr = (std.io*) *(int*) ((byte*) o + 12);
        if (ptr != null)
        {
            if (*(int*) ptr != 0)
            {
                euc((std._Container_base0*) ptr);
                std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
                crh((std.tr1.hf*) *(int*) ptr, (std.tr1.hf*) *(int*) ((byte*) ptr + 4), (std.ir*) ((byte*) ptr + 12), tag);
                delete((void*) *(int*) ptr);
            }
            *(int*) ptr = 0;
            *(int*) ((byte*) ptr + 4) = 0;
            *(int*) ((byte*) ptr + 8) = 0;
            delete((void*) ptr);
        }
    }
    /// <summary>
    /// Moves by swapping both words with _Src, leaving _Src empty without changing any count.
    /// </summary>
    internal static unsafe void MoveConstructFrequencies(std.ir* _Alval, std.tr1.hf* _Pdest, std.tr1.hf* _Src)
    {
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*) _Pdest = 0;
                std.tr1.hf* ptrPtr2 = (std.tr1.hf*) ((byte*) _Pdest + 4);
                *(int*) ptrPtr2 = 0;
                if (_Pdest != _Src)
                {
                    std.tr1._Ref_count_base** ptr = (std.tr1._Ref_count_base**) ptrPtr2;
                    int _Right = *(int*) ptr;
                    *(int*) ptr = *(int*) ((byte*) _Src + 4);
                    *(int*) ((byte*) _Src + 4) = _Right;
                    int _Ptr = *(int*) _Pdest;
                    *(int*) _Pdest = *(int*) _Src;
                    *(int*) _Src = _Ptr;
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) _Pdest, (void*) _Pdest);
            }
        }
    }
    /// <summary>
    /// FrequenciesData is a plain int read from the managed Frequency.
    /// </summary>
    internal static unsafe int GetFrequenciesData(CFrequencyProxy* o)
    {
        return ((Frequency) bjs((n*) ((byte*) o + 4))).FrequenciesData;
    }
    internal static unsafe void SetFrequenciesData(CFrequencyProxy* o, int frequenciesData)
    {
        ((Frequency) bjs((n*) ((byte*) o + 4))).FrequenciesData = frequenciesData;
    }
    /// <summary>
    /// The FrequencyTableDisp class-bound accessors mirror the ExistingClassData ones; each value
    /// is stored as given, with no checks in these methods.
    /// </summary>
    internal static unsafe double GetTableClassMinVal(CFrequencyTableDispProxy* o)
    {
        return ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).ClassMinVal;
    }
    internal static unsafe void SetTableClassMinVal(CFrequencyTableDispProxy* o, double classMinVal)
    {
        ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).ClassMinVal = classMinVal;
    }
    internal static unsafe double GetTableClassMaxVal(CFrequencyTableDispProxy* o)
    {
        return ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).ClassMaxVal;
    }
    internal static unsafe void SetTableClassMaxVal(CFrequencyTableDispProxy* o, double classMaxVal)
    {
        ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).ClassMaxVal = classMaxVal;
    }
    internal static unsafe double GetTableClassRange(CFrequencyTableDispProxy* o)
    {
        return ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).ClassRange;
    }
    internal static unsafe void SetTableClassRange(CFrequencyTableDispProxy* o, double classRange)
    {
        ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).ClassRange = classRange;
    }
    /// <summary>
    /// The flag is marshalled as a one-byte U1 bool, as for GetExistingClassDiscrete.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetTableFlgDiscrete(CFrequencyTableDispProxy* o)
    {
        return ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).FlgDiscrete;
    }
    internal static unsafe void SetTableFlgDiscrete(CFrequencyTableDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgDiscrete)
    {
        ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).FlgDiscrete = flgDiscrete;
    }
    /// <summary>
    /// Line styles cross as raw ints; no mapping or validation happens here.
    /// </summary>
    internal static unsafe int GetTableMajorLineStyle(CFrequencyTableDispProxy* o)
    {
        return ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).MajorLineStyle;
    }
    internal static unsafe void SetTableMajorLineStyle(CFrequencyTableDispProxy* o, int majorLineStyle)
    {
        ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).MajorLineStyle = majorLineStyle;
    }
    /// <summary>
    /// The middle line style is passed through the same way as the major style.
    /// </summary>
    internal static unsafe int GetTableMidLineStyle(CFrequencyTableDispProxy* o)
    {
        return ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).MidLineStyle;
    }
    internal static unsafe void SetTableMidLineStyle(CFrequencyTableDispProxy* o, int midLineStyle)
    {
        ((FrequencyTableDisp) bjs((n*) ((byte*) o + 4))).MidLineStyle = midLineStyle;
    }
}
