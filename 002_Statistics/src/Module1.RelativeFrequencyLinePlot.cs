/*
 * Bridges native memory layouts to the managed RelativeFrequencyLinePlotDisp settings object. The
 * first group treats a std.ko as three 4-byte words at offsets 0, 4 and 8: the buffer start, the
 * end of the used 8-byte double elements, and a limit that ewr checks before calling dto. On that
 * layout the group provides move assignment (duc), appending (ewr), release (dug), in-place move
 * construction (dui) and a range forwarder to duj (duh). The second group is a flat set of
 * getter/setter pairs. Each pair takes a CRelativeFrequencyLinePlotDispProxy pointer, resolves the
 * managed object by passing the field at byte offset 4 to bjs, and reads or writes one property.
 * Array-valued properties go through helper pairs that move data between a caller's buffer and a
 * managed array.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using Dorlania.CYTETEC.PrintCreator.Statistics;
using ATL;

internal partial class Module1
{
    /// <summary>
    /// Moves the contents of _Right into o. Any buffer o holds is passed to euc and deleted, then o
    /// takes _Right's three words and _Right's words are zeroed, so afterwards only o refers to
    /// that buffer.
    /// </summary>
    internal static unsafe void duc(std.ko* o, std.ko* _Right)
    {
        // Passing the same pointer twice does nothing. Without this check, a self-move would
        // delete the buffer and then copy the freed start pointer back into o.
        if (o != _Right)
        {
            // A zero start word means o holds no buffer, so there is nothing to pass to euc or
            // delete.
            if (*(int*)o != 0)
            {
                euc((std._Container_base0*)o);
                delete(*(int*)o);
            }
            *(int*)o = 0;
            *(int*)((byte*)o + 4) = 0;
            *(int*)((byte*)o + 8) = 0;
            // euh receives both objects after o has been emptied and before _Right's words are
            // copied over, so it sees o in its zeroed state.
            euh((std._Container_base0*)o, (std._Container_base0*)_Right);
            *(int*)o = *(int*)_Right;
            *(int*)((byte*)o + 4) = *(int*)((byte*)_Right + 4);
            *(int*)((byte*)o + 8) = *(int*)((byte*)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((byte*)_Right + 4) = 0;
            *(int*)((byte*)_Right + 8) = 0;
        }
    }

    /// <summary>
    /// Appends the double at _Val to o and advances the end word by 8 bytes. For example, with
    /// start 0x1000 and end 0x1018 (three elements), the value is written at 0x1018 and end becomes
    /// 0x1020.
    /// </summary>
    internal static unsafe void ewr(std.ko* o, double* _Val)
    {
        double* slot, insideSlot;
        // The end word, read as an unsigned 32-bit address, is the upper bound for the inside test
        // below and is compared against the limit word.
        uint last = (uint)*(int*)((byte*)o + 4);
        int isInside;
        // _Val counts as inside when start <= _Val < end, comparing unsigned 32-bit addresses. A
        // pointer equal to end, or to anything outside the buffer, takes the else branch.
        if (!((uint)_Val >= last) && (uint)*(int*)o <= (uint)_Val)
        {
            isInside = 1;
        }
        else
        {
            isInside = 0;
        }
        double* slotCopy;
        if ((byte)isInside != 0)
        {
            // Converts the address to an element index before dto can run. With start 0x1000 and
            // _Val 0x1010, (0x10) >> 3 gives index 2, and the value is later read at start + 2 * 8
            // using whatever start holds at that moment. This keeps the read correct if dto moves
            // the buffer.
            int index = ((int)_Val - *(int*)o) >> 3;
            // When the end word has reached the word at offset 8, dto is called with 1 before the
            // slot at end is used.
            if ((int)last == *(int*)((byte*)o + 8))
            {
                dto(o, 1U);
            }
            double* insideSlotCopy;
            // The slot is re-read from the end word after dto rather than taken from 'last',
            // because dto may have changed it.
            insideSlot = (double*)*(int*)((byte*)o + 4);
            insideSlotCopy = insideSlot;
            bool insideConstructed = false;
            try
            {
                // A null slot skips the write, but the end word still advances by 8 afterwards.
                // The else branch behaves the same way.
                if (insideSlot != null)
                {
                    *insideSlot = *(double*)(index * 8 + *(int*)o);
                }
                insideConstructed = true;
            }
            finally
            {
                // If the copy throws, this block calls the two-argument delete on the slot. The
                // end-word increment after the try is skipped because the exception leaves the
                // method first.
                if (!insideConstructed)
                {
                    delete((void*)insideSlotCopy, (void*)insideSlot);
                }
            }
            *(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
        }
        else
        {
            // Here _Val lies outside o's elements, so dto running first cannot move the value
            // being appended, and it is read directly through _Val.
            if ((int)last == *(int*)((byte*)o + 8))
            {
                dto(o, 1U);
            }
            slot = (double*)*(int*)((byte*)o + 4);
            slotCopy = slot;
            bool constructed = false;
            try
            {
                if (slot != null)
                {
                    *slot = *_Val;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)slotCopy, (void*)slot);
                }
            }
            *(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
        }
    }

    /// <summary>
    /// Releases _Pdest's buffer through euc and delete when its start word is nonzero, then zeroes
    /// all three words so the object reads as empty and can safely be passed to duc or dui again.
    /// </summary>
    internal static unsafe void dug(std.kr* _Alval, std.ko* _Pdest)
    {
        if (*(int*)_Pdest != 0)
        {
            euc((std._Container_base0*)_Pdest);
            delete(*(int*)_Pdest);
        }
        *(int*)_Pdest = 0;
        *(int*)((byte*)_Pdest + 4) = 0;
        *(int*)((byte*)_Pdest + 8) = 0;
    }

    /// <summary>
    /// Forwards the range _First to _Last and the destination _Ptr to duj. It also passes a default
    /// _Nonscalar_ptr_iterator_tag and the address 12 bytes into o, just past the three words,
    /// typed as std.kp*. The returned pointer is whatever duj returns.
    /// </summary>
    internal static unsafe double* duh(std.ko* o, std.km _First, std.km _Last, double* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag;
        std.km last = _Last;
        std.km first = _First;
        std._Nonscalar_ptr_iterator_tag defaultTag = default(std._Nonscalar_ptr_iterator_tag);
        tag = defaultTag;
        return duj(first, last, _Ptr, (std.kp*)((byte*)o + 12), tag);
    }

    /// <summary>
    /// Move-constructs a std.ko at _Pdest from _Src, leaving _Src with three zero words.
    /// </summary>
    internal static unsafe void dui(std.kr* _Alval, std.ko* _Pdest, std.ko* _Src)
    {
        std.ko* dest = _Pdest;
        bool constructed = false;
        try
        {
            // A null _Pdest skips construction, and _Src is left untouched. Zeroing the words
            // before calling duc matters: duc frees the destination's buffer whenever its start
            // word is nonzero, so leftover bytes at _Pdest would otherwise be deleted as if they
            // were a buffer.
            if (_Pdest != null)
            {
                *(int*)_Pdest = 0;
                *(int*)((byte*)_Pdest + 4) = 0;
                *(int*)((byte*)_Pdest + 8) = 0;
                duc(_Pdest, _Src);
            }
            constructed = true;
        }
        finally
        {
            // If duc throws, the two-argument delete receives the original and current destination
            // pointers.
            if (!constructed)
            {
                delete((void*)dest, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Getters in this group return a property of the object obtained by passing the address 4
    /// bytes into the proxy to bjs. The cast throws InvalidCastException at run time if that object
    /// is of another type, and a null result makes the property access throw
    /// NullReferenceException.
    /// </summary>
    internal static unsafe double dul(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).ClassMinVal;
    }

    /// <summary>
    /// Setters resolve the object the same way on every call and assign the value straight to its
    /// property. Nothing is written into the proxy itself, so the next getter call sees the new
    /// value.
    /// </summary>
    internal static unsafe void dum(CRelativeFrequencyLinePlotDispProxy* o, double classMinVal)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassMinVal = classMinVal;
    }

    internal static unsafe double dun(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).ClassMaxVal;
    }

    /// <summary>
    /// ClassMaxVal is written independently of ClassMinVal. This code enforces no ordering between
    /// the two, so a maximum below the minimum passes through unchanged.
    /// </summary>
    internal static unsafe void duo(CRelativeFrequencyLinePlotDispProxy* o, double classMaxVal)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassMaxVal = classMaxVal;
    }

    internal static unsafe double dup(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).ClassRange;
    }

    /// <summary>
    /// ClassRange is stored exactly as given. Nothing here derives it from the minimum and maximum
    /// or checks it against them.
    /// </summary>
    internal static unsafe void duq(CRelativeFrequencyLinePlotDispProxy* o, double classRange)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassRange = classRange;
    }

    /// <summary>
    /// Bool results are marshaled as a single byte (U1), so native callers receive 1 for true and 0
    /// for false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dur(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgDiscrete ? true : false;
    }

    /// <summary>
    /// The incoming byte is marshaled back to bool under the same U1 rule, with any nonzero byte
    /// reading as true.
    /// </summary>
    internal static unsafe void dus(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgDiscrete)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgDiscrete = flgDiscrete ? true : false;
    }

    /// <summary>
    /// Hands the caller's short buffer, its capacity buffLength and the current LinePlotColor array
    /// to bjx, and returns bjx's int result to the caller unchanged.
    /// </summary>
    internal static unsafe int dut(CRelativeFrequencyLinePlotDispProxy* o, short* linePlotColor, int buffLength)
    {
        int result;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        result = bjx(linePlotColor, buffLength, disp.LinePlotColor);
        return result;
    }

    /// <summary>
    /// Builds a short[] from length elements at linePlotColor via bjy and assigns it to
    /// LinePlotColor as a whole, so the property is replaced rather than edited in place.
    /// </summary>
    internal static unsafe void duu(CRelativeFrequencyLinePlotDispProxy* o, short* linePlotColor, int length)
    {
        short[] colors;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        colors = bjy(linePlotColor, length);
        disp.LinePlotColor = colors;
    }

    /// <summary>
    /// Uses the same buffer pattern as dut for the int[] line styles, with bjz doing the transfer
    /// and supplying the returned int.
    /// </summary>
    internal static unsafe int duv(CRelativeFrequencyLinePlotDispProxy* o, int* linePlotStyle, int buffLength)
    {
        int result;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        result = bjz(linePlotStyle, buffLength, disp.LinePlotStyle);
        return result;
    }

    /// <summary>
    /// bka turns length ints at linePlotStyle into the int[] that replaces LinePlotStyle.
    /// </summary>
    internal static unsafe void duw(CRelativeFrequencyLinePlotDispProxy* o, int* linePlotStyle, int length)
    {
        int[] styles;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        styles = bka(linePlotStyle, length);
        disp.LinePlotStyle = styles;
    }

    /// <summary>
    /// Line marks reuse bjz and bka, the same int[] helpers used for styles, so both properties
    /// follow identical buffer rules.
    /// </summary>
    internal static unsafe int dux(CRelativeFrequencyLinePlotDispProxy* o, int* linePlotMark, int buffLength)
    {
        int result;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        result = bjz(linePlotMark, buffLength, disp.LinePlotMark);
        return result;
    }

    internal static unsafe void duy(CRelativeFrequencyLinePlotDispProxy* o, int* linePlotMark, int length)
    {
        int[] marks;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        marks = bka(linePlotMark, length);
        disp.LinePlotMark = marks;
    }

    /// <summary>
    /// The display flags are a bool[] on the managed side but cross as an int buffer. cvu receives
    /// that buffer, its capacity and FlgLinePlotDisplay, and its int result is returned.
    /// </summary>
    internal static unsafe int duz(CRelativeFrequencyLinePlotDispProxy* o, int* flgLinePlotDisplay, int buffLength)
    {
        int result;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        result = cvu(flgLinePlotDisplay, buffLength, disp.FlgLinePlotDisplay);
        return result;
    }

    /// <summary>
    /// cvv builds the bool[] from length ints at flgLinePlotDisplay, and the result replaces
    /// FlgLinePlotDisplay.
    /// </summary>
    internal static unsafe void dva(CRelativeFrequencyLinePlotDispProxy* o, int* flgLinePlotDisplay, int length)
    {
        bool[] flags;
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        flags = cvv(flgLinePlotDisplay, length);
        disp.FlgLinePlotDisplay = flags;
    }

    internal static unsafe int dvb(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).GridLineStyle;
    }

    internal static unsafe void dvc(CRelativeFrequencyLinePlotDispProxy* o, int gridLineStyle)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.GridLineStyle = gridLineStyle;
    }

    /// <summary>
    /// Colors in this group are short values, matching the element type of LinePlotColor, and are
    /// returned as stored.
    /// </summary>
    internal static unsafe short dvd(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).GridLineColor;
    }

    internal static unsafe void dve(CRelativeFrequencyLinePlotDispProxy* o, short gridLineColor)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.GridLineColor = gridLineColor;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dvf(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgGridFrequencyDisplay ? true : false;
    }

    internal static unsafe void dvg(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgGridFrequencyDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgGridFrequencyDisplay = flgGridFrequencyDisplay ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dvh(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgGridClassDisplay ? true : false;
    }

    internal static unsafe void dvi(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgGridClassDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgGridClassDisplay = flgGridClassDisplay ? true : false;
    }

    internal static unsafe short dvj(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).AxisColor;
    }

    internal static unsafe void dvk(CRelativeFrequencyLinePlotDispProxy* o, short axisColor)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.AxisColor = axisColor;
    }

    /// <summary>
    /// AxisTopStyle is a plain int and is passed through with no range check in this code.
    /// </summary>
    internal static unsafe int dvl(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).AxisTopStyle;
    }

    internal static unsafe void dvm(CRelativeFrequencyLinePlotDispProxy* o, int axisTopStyle)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.AxisTopStyle = axisTopStyle;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dvp(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgAxisUnitDisplay ? true : false;
    }

    internal static unsafe void dvq(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgAxisUnitDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgAxisUnitDisplay = flgAxisUnitDisplay ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dvt(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgFrequencyAxisDisplay ? true : false;
    }

    internal static unsafe void dvu(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgFrequencyAxisDisplay = flgFrequencyAxisDisplay ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dvv(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgFrequencyAxisScaleDisplay ? true : false;
    }

    internal static unsafe void dvw(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisScaleDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgFrequencyAxisScaleDisplay = flgFrequencyAxisScaleDisplay ? true : false;
    }

    /// <summary>
    /// The frequency-axis scale interval is a double, while the scale-value interval in dwb is an
    /// int, so native callers must use the matching type for each.
    /// </summary>
    internal static unsafe double dvx(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FrequencyAxisScaleInterval;
    }

    internal static unsafe void dvy(CRelativeFrequencyLinePlotDispProxy* o, double frequencyAxisScaleInterval)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FrequencyAxisScaleInterval = frequencyAxisScaleInterval;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dvz(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgFrequencyAxisScaleValDisplay ? true : false;
    }

    internal static unsafe void dwa(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisScaleValDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgFrequencyAxisScaleValDisplay = flgFrequencyAxisScaleValDisplay ? true : false;
    }

    /// <summary>
    /// FrequencyAxisScaleValInterval is stored as given. A zero or negative value is not rejected
    /// here.
    /// </summary>
    internal static unsafe int dwb(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FrequencyAxisScaleValInterval;
    }

    internal static unsafe void dwc(CRelativeFrequencyLinePlotDispProxy* o, int frequencyAxisScaleValInterval)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FrequencyAxisScaleValInterval = frequencyAxisScaleValInterval;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dwd(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgFrequencyAxisRangeAutoCalc ? true : false;
    }

    internal static unsafe void dwe(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisRangeAutoCalc)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgFrequencyAxisRangeAutoCalc = flgFrequencyAxisRangeAutoCalc ? true : false;
    }

    /// <summary>
    /// FrequencyAxisUpperSpace is an int read and written directly, with no link to the
    /// FlgFrequencyAxisRangeAutoCalc flag in this code.
    /// </summary>
    internal static unsafe int dwf(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FrequencyAxisUpperSpace;
    }

    internal static unsafe void dwg(CRelativeFrequencyLinePlotDispProxy* o, int frequencyAxisUpperSpace)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FrequencyAxisUpperSpace = frequencyAxisUpperSpace;
    }

    /// <summary>
    /// The fractional digit count is passed through unchecked, so any int, including a negative
    /// one, reaches the managed object.
    /// </summary>
    internal static unsafe int dwh(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FrequencyFractionalDigit;
    }

    internal static unsafe void dwi(CRelativeFrequencyLinePlotDispProxy* o, int frequencyFractionalDigit)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FrequencyFractionalDigit = frequencyFractionalDigit;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dwj(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgClassAxisDisplay ? true : false;
    }

    internal static unsafe void dwk(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgClassAxisDisplay = flgClassAxisDisplay ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dwl(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgClassValueDisplay ? true : false;
    }

    internal static unsafe void dwm(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassValueDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgClassValueDisplay = flgClassValueDisplay ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dwn(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgClassAxisScaleDisplay ? true : false;
    }

    internal static unsafe void dwo(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisScaleDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgClassAxisScaleDisplay = flgClassAxisScaleDisplay ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dwp(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgClassAxisScaleValDisplay ? true : false;
    }

    internal static unsafe void dwq(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisScaleValDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgClassAxisScaleValDisplay = flgClassAxisScaleValDisplay ? true : false;
    }

    internal static unsafe int dwr(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).ClassAxisScaleValInterval;
    }

    internal static unsafe void dws(CRelativeFrequencyLinePlotDispProxy* o, int classAxisScaleValInterval)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassAxisScaleValInterval = classAxisScaleValInterval;
    }

    /// <summary>
    /// Builds the unit string before resolving disp by passing etr's result and ets's result, cast
    /// to uint, to bgs. If building the string throws, ClassAxisUnit keeps its previous value.
    /// </summary>
    internal static unsafe void dwu(CRelativeFrequencyLinePlotDispProxy* o, l* classAxisUnit)
    {
        string unit;
        RelativeFrequencyLinePlotDisp disp;
        unit = bgs(etr((ag*)classAxisUnit), (uint)ets((ag*)classAxisUnit));
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassAxisUnit = unit;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dwv(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgClassAxisRangeAutoCalc ? true : false;
    }

    internal static unsafe void dww(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisRangeAutoCalc)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgClassAxisRangeAutoCalc = flgClassAxisRangeAutoCalc ? true : false;
    }

    /// <summary>
    /// The class-axis lower and upper spaces are separate int properties, each with its own getter
    /// and setter pair.
    /// </summary>
    internal static unsafe int dwx(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).ClassAxisLowerSpace;
    }

    internal static unsafe void dwy(CRelativeFrequencyLinePlotDispProxy* o, int classAxisLowerSpace)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassAxisLowerSpace = classAxisLowerSpace;
    }

    internal static unsafe int dwz(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).ClassAxisUpperSpace;
    }

    internal static unsafe void dxa(CRelativeFrequencyLinePlotDispProxy* o, int classAxisUpperSpace)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassAxisUpperSpace = classAxisUpperSpace;
    }

    /// <summary>
    /// ClassFractionalDigit mirrors FrequencyFractionalDigit for the class axis and is likewise
    /// stored without validation.
    /// </summary>
    internal static unsafe int dxb(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).ClassFractionalDigit;
    }

    internal static unsafe void dxc(CRelativeFrequencyLinePlotDispProxy* o, int classFractionalDigit)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.ClassFractionalDigit = classFractionalDigit;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dxd(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FlgFrameDisplay ? true : false;
    }

    internal static unsafe void dxe(CRelativeFrequencyLinePlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrameDisplay)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FlgFrameDisplay = flgFrameDisplay ? true : false;
    }

    /// <summary>
    /// FrameColor is a short like the other colors and is returned exactly as last stored.
    /// </summary>
    internal static unsafe short dxf(CRelativeFrequencyLinePlotDispProxy* o)
    {
        return ((RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4))).FrameColor;
    }

    /// <summary>
    /// The frame color is written as given whether or not FlgFrameDisplay is set, because the two
    /// properties are independent here.
    /// </summary>
    internal static unsafe void dxg(CRelativeFrequencyLinePlotDispProxy* o, short frameColor)
    {
        RelativeFrequencyLinePlotDisp disp;
        disp = (RelativeFrequencyLinePlotDisp)bjs((n*)((byte*)o + 4));
        disp.FrameColor = frameColor;
    }
}
