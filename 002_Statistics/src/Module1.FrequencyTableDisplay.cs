internal partial class Module1
{
    /// <summary>
    /// Each accessor in this group finds its managed object the same way. It adds 4 bytes to the
    /// proxy pointer o, treats the result as n*, passes it to bjs, and casts what comes back to
    /// FrequencyTableDisp. The bool result is marshalled as one byte (U1), not the default
    /// four-byte BOOL, so the caller must read a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgTableTitleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        // The explicit cast throws InvalidCastException if bjs yields an object of another type.
        // If bjs yields null, the cast succeeds but the property read throws
        // NullReferenceException.
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgTableTitleDisplay;
    }

    /// <summary>
    /// The flag is written straight through to the resolved object, with no change detection. The
    /// parameter is also marshalled as U1, so only one byte of the incoming argument is taken as
    /// the bool.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgTableTitleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgTableTitleDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgTableTitleDisplay = flgTableTitleDisplay;
    }

    /// <summary>
    /// Uses the same +4 offset and bjs lookup as the title flag. If the proxy layout moves the
    /// embedded field, every accessor in this file must change together.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgClassUnitDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgClassUnitDisplay;
    }

    /// <summary>
    /// Sets only FlgClassUnitDisplay. The related ClassColUnit string is set separately through
    /// FrequencyTableDispSetClassColUnit.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgClassUnitDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgClassUnitDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgClassUnitDisplay = flgClassUnitDisplay;
    }

    /// <summary>
    /// Nothing is returned, so the caller cannot tell from this call whether the assignment took
    /// effect.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetClassColName(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, ATL.l* classColName) {
        // The string is built before the target object is resolved. If bgs, etr or ets throws, bjs
        // is never reached and ClassColName keeps its old value. Both helper calls read the same
        // argument, first cast from ATL.l* to ATL.ag*.
        string val = bgs(etr((ATL.ag*)classColName), (uint)ets((ATL.ag*)classColName));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassColName = val;
    }

    /// <summary>
    /// Follows the same conversion path as FrequencyTableDispSetClassColName, but stores into
    /// ClassColUnit.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetClassColUnit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, ATL.l* classColUnit) {
        // ets's result is converted with an explicit uint cast before bgs receives it. The
        // conversion happens ahead of the bjs lookup, so a failure here leaves ClassColUnit
        // unchanged.
        string val = bgs(etr((ATL.ag*)classColUnit), (uint)ets((ATL.ag*)classColUnit));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassColUnit = val;
    }

    /// <summary>
    /// Reads FlgClassValueDisplay through the shared +4 / bjs lookup and returns it as a one-byte
    /// bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgClassValueDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgClassValueDisplay;
    }

    /// <summary>
    /// Stores the class-value display flag. It is independent of ClassValueFractionalDigit, which
    /// has its own getter and setter further down.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgClassValueDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgClassValueDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgClassValueDisplay = flgClassValueDisplay;
    }

    /// <summary>
    /// Returns FlgFrequencyDisplay as a single byte. A caller that reads a wider integer would pick
    /// up undefined upper bytes.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgFrequencyDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrequencyDisplay;
    }

    /// <summary>
    /// Writes FlgFrequencyDisplay only. The frequency unit and name flags are separate properties
    /// with their own setters.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgFrequencyDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgFrequencyDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrequencyDisplay = flgFrequencyDisplay;
    }

    /// <summary>
    /// Same pattern as the other flag getters, reading FlgFrequencyUnitDisplay.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgFrequencyUnitDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrequencyUnitDisplay;
    }

    /// <summary>
    /// Stores FlgFrequencyUnitDisplay. The unit text itself goes through
    /// FrequencyTableDispSetFrequencyColUnit.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgFrequencyUnitDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgFrequencyUnitDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrequencyUnitDisplay = flgFrequencyUnitDisplay;
    }

    /// <summary>
    /// Reads FlgFrequencyNameDisplay via the shared lookup.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgFrequencyNameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrequencyNameDisplay;
    }

    /// <summary>
    /// Stores FlgFrequencyNameDisplay. The column name text is set with
    /// FrequencyTableDispSetFrequencyColName.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgFrequencyNameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgFrequencyNameDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrequencyNameDisplay = flgFrequencyNameDisplay;
    }

    /// <summary>
    /// Same string path as the class column setters, with FrequencyColName as the destination.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFrequencyColName(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, ATL.l* frequencyColName) {
        // The conversion runs first, so an exception during it leaves FrequencyColName untouched.
        string val = bgs(etr((ATL.ag*)frequencyColName), (uint)ets((ATL.ag*)frequencyColName));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FrequencyColName = val;
    }

    /// <summary>
    /// Same pattern, stored into FrequencyColUnit.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFrequencyColUnit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, ATL.l* frequencyColUnit) {
        // Converted before the target lookup, exactly as in the other three string setters.
        // Keeping that order means a failed conversion never half-updates the object.
        string val = bgs(etr((ATL.ag*)frequencyColUnit), (uint)ets((ATL.ag*)frequencyColUnit));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FrequencyColUnit = val;
    }

    /// <summary>
    /// Reads FlgRelativeFrequencyDisplay, returned as a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgRelativeFrequencyDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgRelativeFrequencyDisplay;
    }

    /// <summary>
    /// Writes FlgRelativeFrequencyDisplay. Its digit count is held separately in
    /// RelativeFrequencyFractionalDigit.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgRelativeFrequencyDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgRelativeFrequencyDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgRelativeFrequencyDisplay = flgRelativeFrequencyDisplay;
    }

    /// <summary>
    /// Reads FlgClassValXFrequency through the shared lookup.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgClassValXFrequency(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgClassValXFrequency;
    }

    /// <summary>
    /// Writes FlgClassValXFrequency. The colour list for the same column is handled by
    /// FrequencyTableDispSetClassValXFrequencyColor.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgClassValXFrequency(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgClassValXFrequency) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgClassValXFrequency = flgClassValXFrequency;
    }

    /// <summary>
    /// Integer properties are not marshalled with an attribute, so the int is returned as a plain
    /// 32-bit value.
    /// </summary>
    internal static unsafe int FrequencyTableDispGetClassFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassFractionalDigit;
    }

    /// <summary>
    /// The int is passed through unchanged, with no clamp or range check in this method. For
    /// example, -1 reaches ClassFractionalDigit as -1.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetClassFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, int classFractionalDigit) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassFractionalDigit = classFractionalDigit;
    }

    /// <summary>
    /// Returns ClassValueFractionalDigit unchanged.
    /// </summary>
    internal static unsafe int FrequencyTableDispGetClassValueFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassValueFractionalDigit;
    }

    /// <summary>
    /// Stores the digit count with no validation here. Any limit is left to the FrequencyTableDisp
    /// property.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetClassValueFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, int classValueFractionalDigit) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassValueFractionalDigit = classValueFractionalDigit;
    }

    /// <summary>
    /// Returns RelativeFrequencyFractionalDigit unchanged.
    /// </summary>
    internal static unsafe int FrequencyTableDispGetRelativeFrequencyFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).RelativeFrequencyFractionalDigit;
    }

    /// <summary>
    /// Passes the caller's int straight into RelativeFrequencyFractionalDigit.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetRelativeFrequencyFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, int relativeFrequencyFractionalDigit) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).RelativeFrequencyFractionalDigit = relativeFrequencyFractionalDigit;
    }

    /// <summary>
    /// Colour values cross as 16-bit shorts. A colour outside the short range cannot be represented
    /// by this signature.
    /// </summary>
    internal static unsafe short FrequencyTableDispGetRuleLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).RuleLineColor;
    }

    /// <summary>
    /// Stores RuleLineColor exactly as given, with no mapping or check.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetRuleLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short ruleLineColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).RuleLineColor = ruleLineColor;
    }

    /// <summary>
    /// Returns HeadColor as a short through the shared lookup.
    /// </summary>
    internal static unsafe short FrequencyTableDispGetHeadColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).HeadColor;
    }

    /// <summary>
    /// Writes HeadColor unchanged.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetHeadColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short headColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).HeadColor = headColor;
    }

    /// <summary>
    /// Returns ClassColor as a short.
    /// </summary>
    internal static unsafe short FrequencyTableDispGetClassColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassColor;
    }

    /// <summary>
    /// Writes ClassColor unchanged.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetClassColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short classColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassColor = classColor;
    }

    /// <summary>
    /// Returns ClassValColor as a short.
    /// </summary>
    internal static unsafe short FrequencyTableDispGetClassValColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassValColor;
    }

    /// <summary>
    /// Writes ClassValColor unchanged.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetClassValColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short classValColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassValColor = classValColor;
    }

    /// <summary>
    /// Unlike the single-value colour getters, this one copies a list into a caller-supplied short
    /// buffer. The caller passes the buffer and its capacity buffLength, and the int that bjx
    /// produces is returned as is.
    /// </summary>
    internal static unsafe int FrequencyTableDispGetFrequencyColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short* frequencyColor, int buffLength) {
        // The object is resolved and cast once into a local, so a failed cast throws before bjx
        // touches the caller's buffer.
        Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp targetProxy = (Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4));
        // The whole FrequencyColor value is handed to bjx together with the caller's buffer. Any
        // truncation or count reporting is decided inside bjx, not here.
        return bjx(frequencyColor, buffLength, targetProxy.FrequencyColor);
    }

    /// <summary>
    /// bjy is given the caller's pointer and element count, and its result is assigned to the
    /// FrequencyColor property as one value.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFrequencyColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short* frequencyColor, int length) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FrequencyColor = bjy(frequencyColor, length);
    }

    /// <summary>
    /// Same buffer-copy pattern as FrequencyTableDispGetFrequencyColor, reading
    /// RelativeFrequencyColor.
    /// </summary>
    internal static unsafe int FrequencyTableDispGetRelativeFrequencyColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short* relativeFrequencyColor, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp targetProxy = (Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4));
        // Returns bjx's int result unchanged. The caller relies on it, since the return value is
        // the only thing reported back.
        return bjx(relativeFrequencyColor, buffLength, targetProxy.RelativeFrequencyColor);
    }

    /// <summary>
    /// Converts the caller's short array with bjy, then assigns it to RelativeFrequencyColor.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetRelativeFrequencyColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short* relativeFrequencyColor, int length) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).RelativeFrequencyColor = bjy(relativeFrequencyColor, length);
    }

    /// <summary>
    /// Same buffer-copy pattern for ClassValXFrequencyColor.
    /// </summary>
    internal static unsafe int FrequencyTableDispGetClassValXFrequencyColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short* classValXFrequencyColor, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp targetProxy = (Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4));
        // The property is read only after the cast on the previous line succeeds.
        return bjx(classValXFrequencyColor, buffLength, targetProxy.ClassValXFrequencyColor);
    }

    /// <summary>
    /// Assigns bjy's conversion of the caller's array and length to ClassValXFrequencyColor.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetClassValXFrequencyColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short* classValXFrequencyColor, int length) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).ClassValXFrequencyColor = bjy(classValXFrequencyColor, length);
    }

    /// <summary>
    /// Reads FlgFrameDisplay as a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FrequencyTableDispGetFlgFrameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrameDisplay;
    }

    /// <summary>
    /// Writes FlgFrameDisplay. The frame colour is a separate short property set with
    /// FrequencyTableDispSetFrameColor.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFlgFrameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgFrameDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FlgFrameDisplay = flgFrameDisplay;
    }

    /// <summary>
    /// Returns FrameColor as a short.
    /// </summary>
    internal static unsafe short FrequencyTableDispGetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FrameColor;
    }

    /// <summary>
    /// Writes FrameColor unchanged.
    /// </summary>
    internal static unsafe void FrequencyTableDispSetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableDispProxy* o, short frameColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableDisp)bjs((n*)((nint)o+4))).FrameColor = frameColor;
    }

    /// <summary>
    /// Both proxies are cast to CManagedObjectProxy* and handed to ddu. The method then returns the
    /// left operand o, not r.
    /// </summary>
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableMainProxy* FrequencyTableMainAssign(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableMainProxy* r) {
        // The cast to the common proxy type is what lets one ddu routine serve this proxy type.
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        // Returning o lets a caller use the result the way an assignment expression's value is
        // used.
        return o;
    }

    /// <summary>
    /// Shows the FrequencyTableMain dialog and turns its nullable result into a plain uint for the
    /// caller.
    /// </summary>
    internal static unsafe uint FrequencyTableMainShowDialog(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableMainProxy* o, HWND__* hwndOwner) {
        // flg is fixed at true and is only compared against the dialog result.
        bool flg = true;
        // hwndOwner is wrapped as an IntPtr. A null HWND becomes IntPtr.Zero, which ShowDialog
        // receives as is.
        System.IntPtr val = new System.IntPtr((void*)hwndOwner);
        // ShowDialog returns bool?, so the call distinguishes three outcomes: true, false and no
        // value.
        System.Nullable<bool> ret = ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableMain)bjs((n*)((nint)o+4))).ShowDialog(val);
        // HasValue is checked first because reading Value on an empty Nullable throws
        // InvalidOperationException.
        if (((ret.HasValue) && (ret.Value == flg)))
        {
            // Only a dialog result of exactly true produces 1.
            return 1;
        }
        // Both false and a null result collapse to 2. For example, ret = null gives 2 and ret =
        // false gives 2, so the caller cannot tell them apart.
        return 2;
    }

    /// <summary>
    /// Attaches a managed event handler, taken from a handler proxy, to the dialog's CheckCommand
    /// event.
    /// </summary>
    internal static unsafe void FrequencyTableMainAddCheckCommand(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableCheckCommandEventHandlerProxy* checkCommandEventHandler) {
        // The handler proxy is resolved with the same +4 / bjs pattern. The cast throws
        // InvalidCastException unless bjs yields an EventHandler of exactly this generic argument
        // type.
        System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableObjectData>> targetCopy = (System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableObjectData>>)bjs((n*)((nint)checkCommandEventHandler+4));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableMain)bjs((n*)((nint)o+4))).CheckCommand += targetCopy;
    }

    /// <summary>
    /// Detaches a handler previously attached through FrequencyTableMainAddCheckCommand.
    /// </summary>
    internal static unsafe void FrequencyTableMainRemoveCheckCommand(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyTableCheckCommandEventHandlerProxy* checkCommandEventHandler) {
        // The -= removes a delegate only when it compares equal to one already attached. The proxy
        // passed here should resolve to a delegate with the same target and method list as the one
        // added.
        System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableObjectData>> targetCopy = (System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableObjectData>>)bjs((n*)((nint)checkCommandEventHandler+4));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.FrequencyTableMain)bjs((n*)((nint)o+4))).CheckCommand -= targetCopy;
    }

    /// <summary>
    /// The std.tr1.iw* pointer is reinterpreted as std.tr1.ix* with no check, so the caller must
    /// pass an object whose layout matches.
    /// </summary>
    internal static unsafe void ReleaseSharedObject(std.tr1.iw* o) {
        // Nothing is done with o after cuv returns.
        cuv((std.tr1.ix*)o);
    }

    /// <summary>
    /// Converts the managed bool from Version.CheckAxFlashVersion into 1 or 0 for the int-returning
    /// signature.
    /// </summary>
    internal static int CheckAxFlashVersion(double version) {
        return (Dorlania.CYTETEC.Common.Shockwave.Version.CheckAxFlashVersion(version) ? 1 : 0);
    }

    /// <summary>
    /// The returned value is a constant. It does not query CheckAxFlashVersion or anything else.
    /// </summary>
    internal static double GetDefaultFlashVersion() {
        return 10;
    }

    /// <summary>
    /// The bool result is mapped to 1 for true and 0 for false, the same convention the other
    /// search wrappers below use.
    /// </summary>
    internal static int InitSearchTargetData() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.InitSearchTargetData() ? 1 : 0);
    }

    /// <summary>
    /// Returns 1 when GlobalMethod.ExistsAvailablePackage reports true, otherwise 0.
    /// </summary>
    internal static int ExistsAvailablePackage() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.ExistsAvailablePackage() ? 1 : 0);
    }

    /// <summary>
    /// The int mode is returned unchanged, with no mapping, unlike the bool wrappers around it.
    /// </summary>
    internal static int GetExecutingModeFromNetwork() {
        return Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.GetExecutingModeFromNetwork();
    }

    /// <summary>
    /// Maps IsOnlyJMath's bool to 1 or 0.
    /// </summary>
    internal static int IsOnlyJMath() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.IsOnlyJMath() ? 1 : 0);
    }

    /// <summary>
    /// Reads the global BookImageVisible setting. The value is process-wide state on GlobalMethod,
    /// not tied to any proxy object.
    /// </summary>
    internal static int GetBookImageVisible() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.BookImageVisible ? 1 : 0);
    }

    /// <summary>
    /// Any nonzero int counts as true. For example, visible = 2 or -1 sets BookImageVisible to
    /// true, and only 0 sets it false.
    /// </summary>
    internal static void SetBookImageVisible(int visible) {
        // The byte intermediate only ever holds 0 or 1, so the final comparison yields the same
        // bool as visible != 0.
        byte tmp;
        if ((visible == 0))
            tmp = 0;
        else
            tmp = 1;
        // Copied into val before the comparison; the value stays 0 or 1.
        byte val = tmp;
        // Writes the shared GlobalMethod setting, so the change is seen by every reader of
        // BookImageVisible.
        Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.BookImageVisible = (val != 0);
    }

    /// <summary>
    /// Maps ResetSearchTargetData's bool result to 1 or 0.
    /// </summary>
    internal static int ResetSearchTargetData() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.ResetSearchTargetData() ? 1 : 0);
    }

    /// <summary>
    /// Maps InitSearchXmlTable's bool result to 1 or 0.
    /// </summary>
    internal static int InitSearchXmlTable() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.InitSearchXmlTable() ? 1 : 0);
    }

    /// <summary>
    /// IsInstPackageUpdated is read as a property, not called, and mapped to 1 or 0.
    /// </summary>
    internal static int IsInstPackageUpdated() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.IsInstPackageUpdated ? 1 : 0);
    }

    /// <summary>
    /// Reads the ExistsNeedCreateCacheFile property and returns 1 or 0.
    /// </summary>
    internal static int ExistsNeedCreateCacheFile() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.ExistsNeedCreateCacheFile ? 1 : 0);
    }

    /// <summary>
    /// Converts an int array into a managed bool array of the same length, treating each nonzero
    /// element as true.
    /// </summary>
    internal static unsafe bool[] ToBoolArray(int* nativeArray, int length) {
        // The result array is allocated before the null check, so even a null input returns a
        // length-sized array. A negative length makes new bool[length] throw OverflowException.
        bool[] ret = new bool[length];
        // A null pointer is not an error: the caller gets an array of length falses. For example,
        // nativeArray = null with length 3 gives {false, false, false}.
        if ((nativeArray == null))
        {
            return ret;
        }
        // Exactly length elements are read from nativeArray, so the caller must supply at least
        // that many ints. Length 0 skips the loop and returns an empty array.
        for (int i = 0; (i < length); i = (i + 1))
        {
            int tmp;
            // Zero maps to false and every other value to true. For example, {0, 5, -3} becomes
            // {false, true, true}.
            if ((nativeArray[i] == 0))
                tmp = 0;
            else
                tmp = 1;
            int val = tmp;
            // tmp is always 0 or 1 at this point, so the comparison matches nativeArray[i] != 0.
            ret[i] = (val != 0);
        }
        // The returned array is newly allocated on each call and is not shared with the caller's
        // buffer.
        return ret;
    }

    /// <summary>
    /// Uses InstallInfo.Startable from the Package namespace rather than GlobalMethod, mapped to 1
    /// or 0.
    /// </summary>
    internal static int IsPackageStartable() {
        return (Dorlania.CYTETEC.Common.Package.InstallInfo.Startable() ? 1 : 0);
    }

    /// <summary>
    /// Reads the global WithoutFlashPlayer setting as 1 or 0.
    /// </summary>
    internal static int GetWithoutFlashPlayer() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.WithoutFlashPlayer ? 1 : 0);
    }

    /// <summary>
    /// As with SetBookImageVisible, any nonzero argument sets the flag to true. For example,
    /// without = 7 gives true.
    /// </summary>
    internal static void SetWithoutFlashPlayer(int without) {
        byte tmp;
        if ((without == 0))
            tmp = 0;
        else
            tmp = 1;
        byte val = tmp;
        // Writes the process-wide WithoutFlashPlayer setting on GlobalMethod.
        Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.WithoutFlashPlayer = (val != 0);
    }

    internal static unsafe void SetRirekiPath(ATL.l* rirekiPath) {
        // Stores the history-file path as one global setting, so it applies to every search
        // component that reads CYTETECRirekiPath.
        Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.CYTETECRirekiPath = bgs(etr((ATL.ag*)rirekiPath), (uint)ets((ATL.ag*)rirekiPath));
    }

    /// <summary>
    /// Returns the global CheckRireki setting as 1 or 0.
    /// </summary>
    internal static int GetCheckRireki() {
        return (Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.CheckRireki ? 1 : 0);
    }

    /// <summary>
    /// Nonzero maps to true and 0 to false, through the same byte intermediate as the other global
    /// flag setters.
    /// </summary>
    internal static void SetCheckRireki(int checkRireki) {
        byte tmp;
        if ((checkRireki == 0))
            tmp = 0;
        else
            tmp = 1;
        byte val = tmp;
        // Updates the shared CheckRireki setting used across GlobalMethod.
        Dorlania.CYTETEC.PrintCreator.Search.GlobalMethod.CheckRireki = (val != 0);
    }

    /// <summary>
    /// The o argument is not read; the work is done entirely by AfxTryCleanup.
    /// </summary>
    internal static unsafe void ExceptionLinkCleanup(AFX_EXCEPTION_LINK* o) {
        // Because o is ignored, which exception link gets cleaned up is decided by AfxTryCleanup,
        // not by the argument.
        AfxTryCleanup();
    }

    internal static unsafe void ObjectSerialize(CObject* o, CArchive* ar) {
    }

    internal static unsafe void ObjectAssertValid(CObject* o) {
    }

    internal static unsafe void ObjectDump(CObject* o, CDumpContext* dc) {
    }

    /// <summary>
    /// Histogram accessors resolve their object with the same +4 / bjs pattern, cast to
    /// HistogramDisp instead of FrequencyTableDisp.
    /// </summary>
    internal static unsafe double HistogramDispGetClassMinVal(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).ClassMinVal;
    }

    /// <summary>
    /// The double is assigned unchanged. This method does not compare it with ClassMaxVal.
    /// </summary>
    internal static unsafe void HistogramDispSetClassMinVal(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, double classMinVal) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).ClassMinVal = classMinVal;
    }

    /// <summary>
    /// Returns ClassMaxVal as a double.
    /// </summary>
    internal static unsafe double HistogramDispGetClassMaxVal(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).ClassMaxVal;
    }

    /// <summary>
    /// Stores ClassMaxVal unchanged, with no ordering check against ClassMinVal here.
    /// </summary>
    internal static unsafe void HistogramDispSetClassMaxVal(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, double classMaxVal) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).ClassMaxVal = classMaxVal;
    }

    /// <summary>
    /// Returns ClassRange as a double.
    /// </summary>
    internal static unsafe double HistogramDispGetClassRange(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).ClassRange;
    }

    /// <summary>
    /// Passes ClassRange through as given. A value of 0 or below is not rejected in this method.
    /// </summary>
    internal static unsafe void HistogramDispSetClassRange(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, double classRange) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).ClassRange = classRange;
    }

    /// <summary>
    /// FlgDiscrete is returned as a one-byte bool, like the frequency table flags.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HistogramDispGetFlgDiscrete(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).FlgDiscrete;
    }

    /// <summary>
    /// Writes FlgDiscrete through the shared lookup.
    /// </summary>
    internal static unsafe void HistogramDispSetFlgDiscrete(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgDiscrete) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).FlgDiscrete = flgDiscrete;
    }

    /// <summary>
    /// Bar colours are single shorts, unlike the line plot colours further down, which are lists.
    /// </summary>
    internal static unsafe short HistogramDispGetBarLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarLineColor;
    }

    /// <summary>
    /// Writes BarLineColor unchanged.
    /// </summary>
    internal static unsafe void HistogramDispSetBarLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, short barLineColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarLineColor = barLineColor;
    }

    /// <summary>
    /// Returns BarMeshColor as a short.
    /// </summary>
    internal static unsafe short HistogramDispGetBarMeshColor(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarMeshColor;
    }

    /// <summary>
    /// Writes BarMeshColor unchanged.
    /// </summary>
    internal static unsafe void HistogramDispSetBarMeshColor(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, short barMeshColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarMeshColor = barMeshColor;
    }

    /// <summary>
    /// Styles are plain ints passed through without mapping.
    /// </summary>
    internal static unsafe int HistogramDispGetBarLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarLineStyle;
    }

    /// <summary>
    /// Writes BarLineStyle unchanged.
    /// </summary>
    internal static unsafe void HistogramDispSetBarLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int barLineStyle) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarLineStyle = barLineStyle;
    }

    /// <summary>
    /// Returns BarMeshStyle as an int.
    /// </summary>
    internal static unsafe int HistogramDispGetBarMeshStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarMeshStyle;
    }

    /// <summary>
    /// Writes BarMeshStyle unchanged.
    /// </summary>
    internal static unsafe void HistogramDispSetBarMeshStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int barMeshStyle) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarMeshStyle = barMeshStyle;
    }

    /// <summary>
    /// Reads FlgBarDisplay as a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HistogramDispGetFlgBarDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).FlgBarDisplay;
    }

    /// <summary>
    /// The flgtBarDisplay argument is stored into FlgBarDisplay.
    /// </summary>
    internal static unsafe void HistogramDispSetFlgBarDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgtBarDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).FlgBarDisplay = flgtBarDisplay;
    }

    /// <summary>
    /// Returns BarUseDataNumber as an int.
    /// </summary>
    internal static unsafe int HistogramDispGetBarUseDataNumber(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarUseDataNumber;
    }

    /// <summary>
    /// Stores BarUseDataNumber with no range check here.
    /// </summary>
    internal static unsafe void HistogramDispSetBarUseDataNumber(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int barUseDataNumber) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).BarUseDataNumber = barUseDataNumber;
    }

    /// <summary>
    /// Reads FlgHistogramLineDisplay as a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HistogramDispGetFlgHistogramLineDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).FlgHistogramLineDisplay;
    }

    /// <summary>
    /// Writes FlgHistogramLineDisplay. The line's colours and styles are the list properties below.
    /// </summary>
    internal static unsafe void HistogramDispSetFlgHistogramLineDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool flgHistogramLineDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).FlgHistogramLineDisplay = flgHistogramLineDisplay;
    }

    /// <summary>
    /// Copies the LinePlotColor list into the caller's short buffer through bjx, the same helper
    /// the frequency colour getters use.
    /// </summary>
    internal static unsafe int HistogramDispGetLinePlotColor(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, short* linePlotColor, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp targetProxy = (Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4));
        // bjx's int is returned unchanged to the caller.
        return bjx(linePlotColor, buffLength, targetProxy.LinePlotColor);
    }

    /// <summary>
    /// Assigns bjy's conversion of the caller's short array to LinePlotColor.
    /// </summary>
    internal static unsafe void HistogramDispSetLinePlotColor(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, short* linePlotColor, int length) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).LinePlotColor = bjy(linePlotColor, length);
    }

    /// <summary>
    /// This list holds ints, so it uses bjz with an int* buffer where the short colour lists use
    /// bjx. The helper has to match the pointer's element type.
    /// </summary>
    internal static unsafe int HistogramDispGetLinePlotStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int* linePlotStyle, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp targetProxy = (Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4));
        // The cast happens in the line above before LinePlotStyle is read, so a bad proxy throws
        // before the caller's buffer is touched.
        return bjz(linePlotStyle, buffLength, targetProxy.LinePlotStyle);
    }

    /// <summary>
    /// Uses bka, the int counterpart of bjy, to turn the caller's int array and length into the
    /// LinePlotStyle value.
    /// </summary>
    internal static unsafe void HistogramDispSetLinePlotStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int* linePlotStyle, int length) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o+4))).LinePlotStyle = bka(linePlotStyle, length);
    }
}
