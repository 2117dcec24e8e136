/*
 * Bridges native proxy structs to managed objects and works on raw native arrays by hand. The
 * histogram and image selector functions all follow one pattern. Each takes a proxy pointer, gets
 * a managed object by passing the address four bytes into the proxy to bjs, casts it, and then
 * reads or writes one property, shows a dialog, or adds or removes an event handler. The remaining
 * functions treat a struct as three 32-bit words: the start at offset 0, the end at offset 4, and
 * the limit at offset 8. Over those words they append, construct, move, empty and free elements
 * that are 4 or 8 bytes wide. PushBack, Construct, MoveRange and Tidy all rely on that shared
 * layout and on the address at offset 12.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Copies nothing itself. It casts the object that bjs yields for o + 4 to HistogramDisp, then
    /// passes the caller's buffer, its length and LinePlotMark to bjz, and returns bjz's int result
    /// unchanged. Every HistogramDisp accessor below uses the same o + 4 lookup. If that object is
    /// not a HistogramDisp, the cast throws InvalidCastException before any property is touched.
    /// </summary>
    internal static int GetHistogramDispLinePlotMark(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int* linePlotMark, int buffLength)
    {
        global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp histogramDisp = (global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4));
        return bjz(linePlotMark, buffLength, histogramDisp.LinePlotMark);
    }

    /// <summary>
    /// Works in the opposite direction to the getter above. bka builds a value from the native
    /// buffer and length, and that value replaces LinePlotMark in a single assignment, so the old
    /// value is not merged with the new one.
    /// </summary>
    internal static void SetHistogramDispLinePlotMark(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int* linePlotMark, int length) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).LinePlotMark = bka(linePlotMark, length); }

    /// <summary>
    /// Same buffer-and-length shape as the LinePlotMark getter, but it passes FlgLinePlotDisplay to
    /// cvu instead of bjz.
    /// </summary>
    internal static int GetHistogramDispFlgLinePlotDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int* flgLinePlotDisplay, int buffLength)
    {
        global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp histogramDisp = (global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4));
        return cvu(flgLinePlotDisplay, buffLength, histogramDisp.FlgLinePlotDisplay);
    }

    /// <summary>
    /// Assigns whatever cvv builds from the buffer and length. The getter and setter here use cvu
    /// and cvv, not the bjz and bka pair used for LinePlotMark.
    /// </summary>
    internal static void SetHistogramDispFlgLinePlotDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int* flgLinePlotDisplay, int length) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgLinePlotDisplay = cvv(flgLinePlotDisplay, length); }

    /// <summary>
    /// Scalar accessors like this one pass the value straight through. Nothing here clamps or
    /// validates the style number, so any int the native side sends is stored as given.
    /// </summary>
    internal static int GetHistogramDispGridLineStyle(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).GridLineStyle; }

    internal static void SetHistogramDispGridLineStyle(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int gridLineStyle) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).GridLineStyle = gridLineStyle; }

    internal static int GetHistogramDispGridLineColor(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).GridLineColor; }

    /// <summary>
    /// The int parameter is narrowed to short. In an unchecked context, values outside the short
    /// range wrap: 70000 becomes 70000 − 65536 = 4464, and 40000 becomes −25536. The getter returns
    /// the stored value widened back to int.
    /// </summary>
    internal static void SetHistogramDispGridLineColor(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int gridLineColor) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).GridLineColor = (short)gridLineColor; }

    /// <summary>
    /// UnmanagedType.U1 makes the bool cross the boundary as one byte, 0 or 1, rather than the
    /// four-byte Win32 BOOL. All bool getters and setters in this file use this attribute, so the
    /// native declarations must use a one-byte type to match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgGridFrequencyDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgGridFrequencyDisplay; }

    internal static void SetHistogramDispFlgGridFrequencyDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgGridFrequencyDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgGridFrequencyDisplay = flgGridFrequencyDisplay; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgGridClassDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgGridClassDisplay; }

    internal static void SetHistogramDispFlgGridClassDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgGridClassDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgGridClassDisplay = flgGridClassDisplay; }

    /// <summary>
    /// AxisColor crosses the boundary as a short in both directions, so no narrowing happens here,
    /// unlike the int-based GridLineColor setter.
    /// </summary>
    internal static short GetHistogramDispAxisColor(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).AxisColor; }

    internal static void SetHistogramDispAxisColor(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, short axisColor) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).AxisColor = axisColor; }

    internal static int GetHistogramDispAxisTopStyle(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).AxisTopStyle; }

    internal static void SetHistogramDispAxisTopStyle(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int axisTopStyle) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).AxisTopStyle = axisTopStyle; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgAxisUnitDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgAxisUnitDisplay; }

    internal static void SetHistogramDispFlgAxisUnitDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgAxisUnitDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgAxisUnitDisplay = flgAxisUnitDisplay; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgFrequencyAxisDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisDisplay; }

    internal static void SetHistogramDispFlgFrequencyAxisDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisDisplay = flgFrequencyAxisDisplay; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgFrequencyAxisScaleDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisScaleDisplay; }

    internal static void SetHistogramDispFlgFrequencyAxisScaleDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisScaleDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisScaleDisplay = flgFrequencyAxisScaleDisplay; }

    /// <summary>
    /// The scale interval is stored exactly as passed. Zero or negative intervals are not rejected
    /// at this layer.
    /// </summary>
    internal static int GetHistogramDispFrequencyAxisScaleInterval(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrequencyAxisScaleInterval; }

    internal static void SetHistogramDispFrequencyAxisScaleInterval(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int frequencyAxisScaleInterval) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrequencyAxisScaleInterval = frequencyAxisScaleInterval; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgFrequencyAxisScaleValDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisScaleValDisplay; }

    internal static void SetHistogramDispFlgFrequencyAxisScaleValDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisScaleValDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisScaleValDisplay = flgFrequencyAxisScaleValDisplay; }

    internal static int GetHistogramDispFrequencyAxisScaleValInterval(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrequencyAxisScaleValInterval; }

    internal static void SetHistogramDispFrequencyAxisScaleValInterval(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int frequencyAxisScaleValInterval) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrequencyAxisScaleValInterval = frequencyAxisScaleValInterval; }

    /// <summary>
    /// Builds the managed string by giving bgs two inputs from the same native object: etr's
    /// result, and ets's result cast to uint. The string is created before the property is set, so
    /// if building it throws, FrequencyAxisUnit keeps its old value.
    /// </summary>
    internal static void SetHistogramDispFrequencyAxisUnit(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, ATL.l* frequencyAxisUnit)
    {
        string unit = bgs(etr((ATL.ag*)frequencyAxisUnit), (uint)ets((ATL.ag*)frequencyAxisUnit));
        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrequencyAxisUnit = unit;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgFrequencyAxisRangeAutoCalc(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisRangeAutoCalc; }

    internal static void SetHistogramDispFlgFrequencyAxisRangeAutoCalc(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrequencyAxisRangeAutoCalc) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrequencyAxisRangeAutoCalc = flgFrequencyAxisRangeAutoCalc; }

    internal static int GetHistogramDispFrequencyAxisUpperSpace(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrequencyAxisUpperSpace; }

    internal static void SetHistogramDispFrequencyAxisUpperSpace(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int frequencyAxisUpperSpace) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrequencyAxisUpperSpace = frequencyAxisUpperSpace; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgClassAxisDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisDisplay; }

    internal static void SetHistogramDispFlgClassAxisDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisDisplay = flgClassAxisDisplay; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgClassValueDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassValueDisplay; }

    internal static void SetHistogramDispFlgClassValueDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassValueDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassValueDisplay = flgClassValueDisplay; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgClassAxisScaleDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisScaleDisplay; }

    internal static void SetHistogramDispFlgClassAxisScaleDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisScaleDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisScaleDisplay = flgClassAxisScaleDisplay; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgClassAxisScaleValDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisScaleValDisplay; }

    internal static void SetHistogramDispFlgClassAxisScaleValDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisScaleValDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisScaleValDisplay = flgClassAxisScaleValDisplay; }

    internal static int GetHistogramDispClassAxisScaleValInterval(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassAxisScaleValInterval; }

    internal static void SetHistogramDispClassAxisScaleValInterval(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int classAxisScaleValInterval) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassAxisScaleValInterval = classAxisScaleValInterval; }

    /// <summary>
    /// Same string conversion as SetHistogramDispFrequencyAxisUnit, applied to ClassAxisUnit.
    /// </summary>
    internal static void SetHistogramDispClassAxisUnit(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, ATL.l* classAxisUnit)
    {
        string unit = bgs(etr((ATL.ag*)classAxisUnit), (uint)ets((ATL.ag*)classAxisUnit));
        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassAxisUnit = unit;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgClassAxisRangeAutoCalc(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisRangeAutoCalc; }

    internal static void SetHistogramDispFlgClassAxisRangeAutoCalc(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisRangeAutoCalc) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgClassAxisRangeAutoCalc = flgClassAxisRangeAutoCalc; }

    internal static int GetHistogramDispClassAxisLowerSpace(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassAxisLowerSpace; }

    internal static void SetHistogramDispClassAxisLowerSpace(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int classAxisLowerSpace) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassAxisLowerSpace = classAxisLowerSpace; }

    internal static int GetHistogramDispClassAxisUpperSpace(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassAxisUpperSpace; }

    internal static void SetHistogramDispClassAxisUpperSpace(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int classAxisUpperSpace) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassAxisUpperSpace = classAxisUpperSpace; }

    /// <summary>
    /// The number of fractional digits is forwarded without a range check. Whatever formatting uses
    /// it must cope with any int, including negative ones.
    /// </summary>
    internal static int GetHistogramDispClassFractionalDigit(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassFractionalDigit; }

    internal static void SetHistogramDispClassFractionalDigit(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, int classFractionalDigit) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).ClassFractionalDigit = classFractionalDigit; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetHistogramDispFlgFrameDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrameDisplay; }

    internal static void SetHistogramDispFlgFrameDisplay(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrameDisplay) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FlgFrameDisplay = flgFrameDisplay; }

    internal static short GetHistogramDispFrameColor(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o) { return ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrameColor; }

    internal static void SetHistogramDispFrameColor(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramDispProxy* o, short frameColor) { ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramDisp)bjs((n*)((nint)o + 4))).FrameColor = frameColor; }

    /// <summary>
    /// Delegates the copy to ddu, after viewing both proxies as CManagedObjectProxy. It returns o
    /// so the call can be chained like an assignment.
    /// </summary>
    internal static global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramMainProxy* AssignProxy(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramMainProxy* o, global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramMainProxy* source)
    {
        ddu((global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
        return o;
    }

    /// <summary>
    /// Turns the nullable dialog result into a plain code: true becomes 1, and false or null
    /// becomes 2. For example, closing the dialog with a result of false gives 2, the same code as
    /// a null result, so the native caller cannot tell those two apart.
    /// </summary>
    internal static uint ShowHistogramMainDialog(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramMainProxy* o, HWND__* hwndOwner)
    {
        bool flag = true;
        global::System.IntPtr hwnd = new global::System.IntPtr((void*)hwndOwner);
        // The lifted == between bool? and bool is false when the result is null, so the HasValue
        // test only makes the null case explicit.
        global::System.Nullable<bool> nullable = ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramMain)bjs((n*)((nint)o + 4))).ShowDialog(hwnd);
        if (nullable.HasValue && nullable == flag)
        {
            return 1;
        }
        return 2;
    }

    /// <summary>
    /// The handler is a managed delegate held by its own proxy and fetched through the same o + 4
    /// lookup. Adding the same handler twice subscribes it twice.
    /// </summary>
    internal static void AddHistogramMainCheckCommand(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramMainProxy* o, global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramCheckCommandEventHandlerProxy* checkCommandEventHandler)
    {
        global::System.EventHandler<global::Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramObjectData>> handler = (global::System.EventHandler<global::Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramObjectData>>)bjs((n*)((nint)checkCommandEventHandler + 4));
        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramMain)bjs((n*)((nint)o + 4))).CheckCommand += handler;
    }

    /// <summary>
    /// Uses the same o + 4 lookup to find the delegate, so removal matches by delegate equality
    /// against what AddHistogramMainCheckCommand attached.
    /// </summary>
    internal static void RemoveHistogramMainCheckCommand(global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramMainProxy* o, global::Dorlania.CYTETEC.PrintCreator.Statistics.CHistogramCheckCommandEventHandlerProxy* checkCommandEventHandler)
    {
        global::System.EventHandler<global::Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramObjectData>> handler = (global::System.EventHandler<global::Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramObjectData>>)bjs((n*)((nint)checkCommandEventHandler + 4));
        ((global::Dorlania.CYTETEC.PrintCreator.Statistics.HistogramMain)bjs((n*)((nint)o + 4))).CheckCommand -= handler;
    }

    /// <summary>
    /// Only casts the pointer to the std.tr1.je view and forwards it to daj. Any release logic
    /// lives in daj.
    /// </summary>
    internal static void ReleaseSharedPtr(std.tr1.jd* o)
    {
        daj((std.tr1.je*)o);
    }

    /// <summary>
    /// Same delegation to ddu as the histogram AssignProxy, applied to the image selector proxy.
    /// </summary>
    internal static global::Dorlania.CYTETEC.PrintCreator.PrintControls.CImageSelector* AssignProxy(global::Dorlania.CYTETEC.PrintCreator.PrintControls.CImageSelector* o, global::Dorlania.CYTETEC.PrintCreator.PrintControls.CImageSelector* source)
    {
        ddu((global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
        return o;
    }

    /// <summary>
    /// Same 1/2 result mapping as ShowHistogramMainDialog, but it calls ShowImageSelectorDialog on
    /// an ImageSelectorMain.
    /// </summary>
    internal static uint ShowImageSelectorDialog(global::Dorlania.CYTETEC.PrintCreator.PrintControls.CImageSelector* o, HWND__* hwndOwner)
    {
        bool flag = true;
        global::System.IntPtr hwnd = new global::System.IntPtr((void*)hwndOwner);
        global::System.Nullable<bool> nullable = ((global::Dorlania.CYTETEC.PrintCreator.PrintControls.ImageSelectorMain)bjs((n*)((nint)o + 4))).ShowImageSelectorDialog(hwnd);
        if (nullable.HasValue && nullable == flag)
        {
            return 1;
        }
        return 2;
    }

    /// <summary>
    /// Converts the managed bool to an int, 1 for true and 0 for false, rather than marshalling it
    /// as a bool.
    /// </summary>
    internal static int ImageSelectorCanCapture(global::Dorlania.CYTETEC.PrintCreator.PrintControls.CImageSelector* o) { return ((global::Dorlania.CYTETEC.PrintCreator.PrintControls.ImageSelectorMain)bjs((n*)((nint)o + 4))).CanCapture() ? 1 : 0; }

    /// <summary>
    /// Same ddu delegation, applied to the JPrint data proxy.
    /// </summary>
    internal static global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDataProxy* AssignProxy(global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDataProxy* o, global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDataProxy* source)
    {
        ddu((global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
        return o;
    }

    /// <summary>
    /// Forwards to dbg under the std.tr1.jk view, in the same way as the other ReleaseSharedPtr
    /// overloads.
    /// </summary>
    internal static void ReleaseSharedPtr(std.tr1.jh* o)
    {
        dbg((std.tr1.jk*)o);
    }

    /// <summary>
    /// Appends one 4-byte element at the end word (offset 4), then moves the end word forward by 4.
    /// If the value being appended lives inside the array itself, it is handled separately so that
    /// it is still found after dbh runs.
    /// </summary>
    internal static void PushBack(std.ji* o, ATL.l* _Val)
    {
        // The old end and the start are both read before dbh is called. These values decide
        // whether _Val points into the array's own elements.
        uint last = (uint)(*(int*)((nint)o + 4));
        // The value is inside when start ≤ _Val < end. For example, with start 0x1000 and end
        // 0x100C, _Val 0x1008 is inside and 0x100C is not.
        bool inside = (nuint)_Val < last && (uint)(*(int*)o) <= (nuint)_Val;
        if (inside)
        {
            // Stores the position as an element index, not an address. For example, (0x1008 −
            // 0x1000) >> 2 gives index 2.
            nint index = ((nint)_Val - *(int*)o) >> 2;
            // dbh is called with 1 only when the end has reached the limit word at offset 8.
            // Otherwise the existing space is used as is.
            if ((int)last == *(int*)((nint)o + 8))
            {
                dbh(o, 1u);
            }
            // Recomputes the source from the start word read after dbh. For index 2 and a start of
            // 0x3000, the source is 0x3000 + 8.
            ATL.l* source = (ATL.l*)(index * 4 + *(int*)o);
            ATL.l* destination = (ATL.l*)(*(int*)((nint)o + 4));
            // The flag stays false if ety throws. The finally block then runs delete on the
            // destination before the exception propagates.
            bool constructed = false;
            try
            {
                if (destination != null)
                {
                    ety(destination, source);
                }
                constructed = true;
            }
            finally
            {
                // Because the end word is only advanced after this block, a failed copy leaves the
                // element count unchanged.
                if (!constructed)
                {
                    delete((void*)destination, (void*)destination);
                }
            }
            *(int*)((nint)o + 4) = *(int*)((nint)o + 4) + 4;
        }
        else
        {
            // This is the outside-value path: _Val is not in the array, so it is used directly and
            // needs no index.
            if ((int)last == *(int*)((nint)o + 8))
            {
                dbh(o, 1u);
            }
            ATL.l* destination = (ATL.l*)(*(int*)((nint)o + 4));
            bool constructed = false;
            try
            {
                if (destination != null)
                {
                    ety(destination, _Val);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)destination, (void*)destination);
                }
            }
            *(int*)((nint)o + 4) = *(int*)((nint)o + 4) + 4;
        }
    }

    /// <summary>
    /// The count argument is ignored. The whole block at _Ptr is passed to delete.
    /// </summary>
    internal static void Deallocate(std.jj* o, ATL.l* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Copy-constructs one element in place with ety when the destination is not null. A null
    /// destination is skipped and still counts as constructed. _Alval is not used.
    /// </summary>
    internal static void Construct(std.jj* _Alval, ATL.l* _Pdest, ATL.l* _Src)
    {
        ATL.l* placement = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                ety(_Pdest, _Src);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)placement, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Passes the address at offset 12 of the array struct, along with 0 and a default
    /// _Nonscalar_ptr_iterator_tag, to dbv, and returns dbv's result pointer as is.
    /// </summary>
    internal static ATL.l* MoveRange(std.ji* o, ATL.l* _First, ATL.l* _Last, ATL.l* _Ptr)
    {
        return dbv(_First, _Last, _Ptr, (std.jj*)((nint)o + 12), 0, default(std._Nonscalar_ptr_iterator_tag));
    }

    /// <summary>
    /// Always empties the array through Tidy. Bit 0 of flags also frees the struct itself: flags 1
    /// frees it, and flags 0 or 2 leave it allocated. The returned address is o either way, so
    /// after a freeing call it must not be dereferenced.
    /// </summary>
    internal static void* DeleteVector(std.ji* o, uint flags)
    {
        Tidy(o);
        if ((flags & 1u) != 0u)
        {
            delete((void*)o);
        }
        return (void*)o;
    }

    /// <summary>
    /// The array is found through the pointer stored at offset 12 of o. A null pointer there means
    /// nothing is emptied or freed.
    /// </summary>
    internal static void DestroyOwnedVector(std.tr1.jl* o)
    {
        std.ji* vector = (std.ji*)(*(int*)((nint)o + 12));
        if (vector != null)
        {
            Tidy(vector);
            delete((void*)vector);
        }
    }

    /// <summary>
    /// Leaves the array empty with all three words at zero. Because of this, a second Tidy finds a
    /// zero start and frees nothing again.
    /// </summary>
    internal static void Tidy(std.ji* o)
    {
        // A zero start means no storage, so euc, the element loop and delete are all skipped. Only
        // the zeroing of the three words runs.
        if (*(int*)o != 0)
        {
            euc((std._Container_base0*)o);
            ATL.l* last = (ATL.l*)(*(int*)((nint)o + 4));
            ATL.l* current = (ATL.l*)(*(int*)o);
            // Calls etq on every 4-byte slot from the start up to the old end. For example, with
            // start 0x2000 and end 0x200C, it runs for 0x2000, 0x2004 and 0x2008.
            while (current != last)
            {
                etq(current);
                current = (ATL.l*)((nint)current + 4);
            }
            // The storage is freed through its start address only after every element has been
            // processed.
            delete((void*)(*(int*)o));
        }
        *(int*)o = 0;
        *(int*)((nint)o + 4) = 0;
        *(int*)((nint)o + 8) = 0;
    }

    /// <summary>
    /// Same ddu delegation, applied to the proxy that holds a collection of JPrint data.
    /// </summary>
    internal static global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDatasProxy* AssignProxy(global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDatasProxy* o, global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDatasProxy* source)
    {
        ddu((global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (global::Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
        return o;
    }

    /// <summary>
    /// Forwards to dcf under the std.tr1.jr view.
    /// </summary>
    internal static void ReleaseSharedPtr(std.tr1.jn* o)
    {
        dcf((std.tr1.jr*)o);
    }

    /// <summary>
    /// Appends one 8-byte element. The in-array check and the growth call through dcg follow the
    /// same pattern as the 4-byte PushBack, but with a stride of 8.
    /// </summary>
    internal static void PushBack(std.jo* o, std.tr1.jp* _Val)
    {
        uint last = (uint)(*(int*)((nint)o + 4));
        bool inside = (nuint)_Val < last && (uint)(*(int*)o) <= (nuint)_Val;
        if (inside)
        {
            // Uses a shift of 3 because elements are 8 bytes wide. For example, start 0x4000 and
            // _Val 0x4010 give index 2.
            uint index = (uint)(int)(((nint)_Val - *(int*)o) >> 3);
            if ((int)last == *(int*)((nint)o + 8))
            {
                dcg(o, 1u);
            }
            // For an inside value, the source is rebuilt from the index and the start word read
            // after dcg. The copy goes through Construct, which gets the address at offset 12.
            Construct((std.jq*)((nint)o + 12), (std.tr1.jp*)(*(int*)((nint)o + 4)), (std.tr1.jp*)((int)(index * 8u) + *(int*)o));
            *(int*)((nint)o + 4) = *(int*)((nint)o + 4) + 8;
        }
        else
        {
            if ((int)last == *(int*)((nint)o + 8))
            {
                dcg(o, 1u);
            }
            // For an outside value, the copy is done by dcq directly into the end slot, without
            // Construct's try/finally.
            dcq((std.tr1.jp*)(*(int*)((nint)o + 4)), _Val);
            *(int*)((nint)o + 4) = *(int*)((nint)o + 4) + 8;
        }
    }

    /// <summary>
    /// Forwards to dch under the std.tr1.js view.
    /// </summary>
    internal static void ReleaseSharedPtr(std.tr1.jp* o)
    {
        dch((std.tr1.js*)o);
    }

    /// <summary>
    /// Like the 4-byte Deallocate, this ignores count and passes the block to delete.
    /// </summary>
    internal static void Deallocate(std.jq* o, std.tr1.jp* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Builds an 8-byte element in place. The two words at _Pdest are zeroed first, so if the
    /// source's second word is null, or if ceu returns false, the destination is left holding two
    /// zeros.
    /// </summary>
    internal static void Construct(std.jq* _Alval, std.tr1.jp* _Pdest, std.tr1.jp* _Src)
    {
        std.tr1.jp* placement = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*)_Pdest = 0;
                *(int*)((nint)_Pdest + 4) = 0;
                // The source is read as two words: the first (offset 0) is the data proxy pointer,
                // and the second (offset 4) is the _Ref_count_base pointer.
                std.tr1._Ref_count_base* refCount = (std.tr1._Ref_count_base*)(*(int*)((nint)_Src + 4));
                global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDataProxy* pointer = (global::Dorlania.CYTETEC.PrintCreator.Search.JPrint.CJPrintDataProxy*)(*(int*)_Src);
                // dde only runs when the count pointer is not null and ceu returns true for it.
                // Otherwise the zeroed pair is kept.
                if (refCount != null && ceu(refCount))
                {
                    dde((std.tr1.js*)_Pdest, pointer, refCount);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)placement, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Same forwarding shape as the 4-byte MoveRange, but it calls ddc and passes the address at
    /// offset 12 as std.jq.
    /// </summary>
    internal static std.tr1.jp* MoveRange(std.jo* o, std.tr1.jp* _First, std.tr1.jp* _Last, std.tr1.jp* _Ptr)
    {
        return ddc(_First, _Last, _Ptr, (std.jq*)((nint)o + 12), 0, default(std._Nonscalar_ptr_iterator_tag));
    }
}
