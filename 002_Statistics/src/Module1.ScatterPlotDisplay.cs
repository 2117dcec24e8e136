/*
 * Lets native callers reach members of several .NET classes through static functions that each
 * take a raw proxy pointer. Every accessor reads the field four bytes into the proxy, passes that
 * address to Module1.bjs and casts the result to the managed class it expects. It then reads or
 * writes one property, calls ShowDialog, or adds or removes a CheckCommand handler. The Assign
 * functions hand both proxies to Module1.ddu, and the ReleaseSharedPointer overloads forward to a
 * Module1 routine chosen by pointer type. No state is kept here, and if the proxy's object is not
 * of the cast type the cast throws InvalidCastException.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Views both proxies as CManagedObjectProxy and passes them to Module1.ddu. It then returns
    /// the left pointer, so the result can be used directly in a further call or expression.
    /// Whatever ddu does to o is the whole effect, since nothing else is touched here.
    /// </summary>
    internal unsafe static Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotMainProxy* RelativeFrequencyLinePlotMainProxyAssign(Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotMainProxy* r) {

        // The cast to the common base proxy type lets every Assign function in this class, for
        // four unrelated proxy types, share this one Module1.ddu routine.
        Module1.ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o), (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r));
        
        return o;
    }

    /// <summary>
    /// Opens the RelativeFrequencyLinePlotMain dialog with the native window hwndOwner as owner. It
    /// turns the three-state Nullable&lt;Boolean&gt; result into a plain UInt32 that native code
    /// can test.
    /// </summary>
    internal unsafe static UInt32 RelativeFrequencyLinePlotMainShowDialog(Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotMainProxy* o, HWND__* hwndOwner) {
        Boolean _true = true;
        // The IntPtr holds the same address as the HWND pointer. The managed ShowDialog here takes
        // its owner handle in that form.
        IntPtr windowHandle = new System.IntPtr(hwndOwner);
        // The +4 offset matches every accessor in this class, so each proxy type reached here must
        // keep its object field at that position. ShowDialog does not return until the dialog
        // closes, so this call blocks the native caller.
        Nullable<Boolean> result = ((Dorlania.CYTETEC.PrintCreator.Statistics.RelativeFrequencyLinePlotMain)Module1.bjs((n*)((IntPtr)o + 4))).ShowDialog(windowHandle);

        // Traced: true gives 1, and false gives 2. A result with no value also gives 2, because
        // HasValue is tested first and && stops there, so Value is never read on an empty
        // Nullable.
        if ((result.HasValue == true) && (result.Value == _true))
            return 1;
        else
            return 2;
    }

    /// <summary>
    /// Subscribes the delegate held by the handler proxy to the dialog's CheckCommand event. The
    /// handler proxy is read at the same +4 offset as the dialog proxy. Its object is cast to
    /// EventHandler&lt;CheckCommandEventArgs&lt;RelativeFrequencyLinePlotObjectData&gt;&gt;, so a
    /// delegate of any other type throws. Calling this twice with the same proxy subscribes the
    /// delegate twice, and it then runs twice each time the event is raised.
    /// </summary>
    internal unsafe static void RelativeFrequencyLinePlotMainAddCheckCommand(Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotCheckCommandEventHandlerProxy* checkCommandEventHandler) {
        System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.RelativeFrequencyLinePlotObjectData>> checkCommandEventHandler2 = (System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.RelativeFrequencyLinePlotObjectData>>)Module1.bjs((n*)((IntPtr)checkCommandEventHandler + 4));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.RelativeFrequencyLinePlotMain)Module1.bjs((n*)((IntPtr)o + 4))).CheckCommand += checkCommandEventHandler2;
    }

    /// <summary>
    /// Detaches the delegate taken from the handler proxy. Delegate removal goes by equality, so it
    /// only takes effect if an equal delegate was added earlier. If none was, the event's
    /// invocation list stays as it was and nothing signals the miss. One call removes one earlier
    /// addition, so a delegate added twice needs two calls.
    /// </summary>
    internal unsafe static void RelativeFrequencyLinePlotMainRemoveCheckCommand(Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CRelativeFrequencyLinePlotCheckCommandEventHandlerProxy* checkCommandEventHandler) {
        System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.RelativeFrequencyLinePlotObjectData>> checkCommandEventHandler2 = (System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.RelativeFrequencyLinePlotObjectData>>)Module1.bjs((n*)((IntPtr)checkCommandEventHandler + 4));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.RelativeFrequencyLinePlotMain)Module1.bjs((n*)((IntPtr)o + 4))).CheckCommand -= checkCommandEventHandler2;
    }

    /// <summary>
    /// The compiler picks one of the ReleaseSharedPointer overloads by the static pointer type of
    /// the argument. This one casts o to std.tr1.kv and forwards it to Module1.dxx.
    /// </summary>
    internal unsafe static void ReleaseSharedPointer(std.tr1.kt* o) {
        Module1.dxx((std.tr1.kv*)(o));
    }

    /// <summary>
    /// A caller holding a std.tr1.ku pointer always lands here rather than in another overload, and
    /// the pointer goes on to Module1.dxy after a cast to std.tr1.kw.
    /// </summary>
    internal unsafe static void ReleaseSharedPointer(std.tr1.ku* o) {
        Module1.dxy((std.tr1.kw*)(o));
    }

    /// <summary>
    /// MarshalAs U1 makes the Boolean cross to native code as a single byte, 0 or 1, instead of the
    /// default four-byte Win32 BOOL. Every Boolean getter and setter parameter in this class
    /// carries the same marking, so native declarations must use a one-byte type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgMarkDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        // The value is read from the managed object on every call. Native code therefore sees any
        // change made on the managed side since its last call.
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgMarkDisplay;
    }

    /// <summary>
    /// Assigning through the property runs whatever logic the FlgMarkDisplay setter has. The native
    /// caller gets nothing back to confirm the value was kept.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetFlgMarkDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgMarkDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgMarkDisplay = flgMarkDisplay;
    }

    /// <summary>
    /// The mark type travels as a plain Int32 in both directions. This function does no range
    /// check, so the getter returns whatever the property holds.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetMarkType(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).MarkType;
    }

    /// <summary>
    /// Any Int32 the caller passes, including negative values, reaches the MarkType property
    /// unchanged.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetMarkType(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 markType) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).MarkType = markType;
    }

    /// <summary>
    /// Colors in this class travel as Int16, not Int32. This applies to the mark, grid line, axis,
    /// frame and regression line colors, so native declarations for all of them must use a 16-bit
    /// type.
    /// </summary>
    internal unsafe static System.Int16 ScatterPlotDispGetMarkColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).MarkColor;
    }

    /// <summary>
    /// A 16-bit value from native code is passed on as is. No widening or conversion takes place
    /// between the caller and the property.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetMarkColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int16 markColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).MarkColor = markColor;
    }

    /// <summary>
    /// The size is an Int32 with no bounds applied here. Zero or a negative value is handed to the
    /// object just as the caller gave it.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetMarkSize(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).MarkSize;
    }

    internal unsafe static void ScatterPlotDispSetMarkSize(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 markSize) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).MarkSize = markSize;
    }

    /// <summary>
    /// Read by the same proxy path as the mark flag, returning one byte to native code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgVerticalGridDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgVerticalGridDisplay;
    }

    /// <summary>
    /// The vertical and horizontal grid flags are separate properties, so setting one leaves the
    /// other unchanged.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetFlgVerticalGridDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgVerticalGridDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgVerticalGridDisplay = flgVerticalGridDisplay;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgHorizontalGridDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgHorizontalGridDisplay;
    }

    /// <summary>
    /// Writes only FlgHorizontalGridDisplay and touches none of the grid line style or color
    /// properties.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetFlgHorizontalGridDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgHorizontalGridDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgHorizontalGridDisplay = flgHorizontalGridDisplay;
    }

    /// <summary>
    /// Grid line style is shared by both grid directions at this interface. There is one getter and
    /// one setter for it, not one per axis.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetGridLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).GridLineStyle;
    }

    internal unsafe static void ScatterPlotDispSetGridLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 gridLineStyle) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).GridLineStyle = gridLineStyle;
    }

    /// <summary>
    /// The grid line color, like the style, is a single Int16 shared at this interface by the
    /// vertical and horizontal grids.
    /// </summary>
    internal unsafe static System.Int16 ScatterPlotDispGetGridLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).GridLineColor;
    }

    internal unsafe static void ScatterPlotDispSetGridLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int16 gridLineColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).GridLineColor = gridLineColor;
    }

    /// <summary>
    /// Axis display, axis scale display and axis scale value display are three independent Boolean
    /// properties, each with its own getter and setter pair.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgAxisDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgAxisDisplay;
    }

    /// <summary>
    /// Sets only FlgAxisDisplay, and native code must set the two scale flags separately if it
    /// wants them to match.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetFlgAxisDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgAxisDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgAxisDisplay = flgAxisDisplay;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgAxisScaleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgAxisScaleDisplay;
    }

    internal unsafe static void ScatterPlotDispSetFlgAxisScaleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgAxisScaleDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgAxisScaleDisplay = flgAxisScaleDisplay;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgAxisScaleValDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgAxisScaleValDisplay;
    }

    internal unsafe static void ScatterPlotDispSetFlgAxisScaleValDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgAxisScaleValDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgAxisScaleValDisplay = flgAxisScaleValDisplay;
    }

    /// <summary>
    /// The axis color is one Int16 property, with no separate value per axis at this interface.
    /// </summary>
    internal unsafe static System.Int16 ScatterPlotDispGetAxisColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).AxisColor;
    }

    internal unsafe static void ScatterPlotDispSetAxisColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int16 axisColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).AxisColor = axisColor;
    }

    /// <summary>
    /// AxisTopStyle and AxisNameDisplayMode are exchanged as raw Int32 values. Their meaning is
    /// whatever the ScatterPlotDisp class gives them.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetAxisTopStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).AxisTopStyle;
    }

    internal unsafe static void ScatterPlotDispSetAxisTopStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 axisTopStyle) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).AxisTopStyle = axisTopStyle;
    }

    internal unsafe static System.Int32 ScatterPlotDispGetAxisNameDisplayMode(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).AxisNameDisplayMode;
    }

    internal unsafe static void ScatterPlotDispSetAxisNameDisplayMode(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 axisNameDisplayMode) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).AxisNameDisplayMode = axisNameDisplayMode;
    }

    /// <summary>
    /// The scale interval is a Double, while the scale value interval and fractional digit that
    /// follow are Int32. The horizontal axis repeats the same set of types.
    /// </summary>
    internal unsafe static System.Double ScatterPlotDispGetVerticalAxisScaleInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisScaleInterval;
    }

    /// <summary>
    /// A Double from native code goes to the property unchanged, including zero, negative values or
    /// NaN if the caller passes them.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetVerticalAxisScaleInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Double verticalAxisScaleInterval) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisScaleInterval = verticalAxisScaleInterval;
    }

    /// <summary>
    /// Integer companion to the Double scale interval above, exchanged without conversion.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetVerticalAxisScaleValInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisScaleValInterval;
    }

    internal unsafe static void ScatterPlotDispSetVerticalAxisScaleValInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 verticalAxisScaleValInterval) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisScaleValInterval = verticalAxisScaleValInterval;
    }

    /// <summary>
    /// The fractional digit setting is an Int32 taken and returned with no clamp in this function.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetVerticalAxisScaleValFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisScaleValFractionalDigit;
    }

    internal unsafe static void ScatterPlotDispSetVerticalAxisScaleValFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 verticalAxisScaleValFractionalDigit) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisScaleValFractionalDigit = verticalAxisScaleValFractionalDigit;
    }

    /// <summary>
    /// Flag for the vertical axis range, independent of the lower and upper space values that
    /// follow, which keep their own properties.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgVerticalAxisRangeAutoCalc(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgVerticalAxisRangeAutoCalc;
    }

    internal unsafe static void ScatterPlotDispSetFlgVerticalAxisRangeAutoCalc(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgVerticalAxisRangeAutoCalc) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgVerticalAxisRangeAutoCalc = flgVerticalAxisRangeAutoCalc;
    }

    /// <summary>
    /// Lower and upper space are separate Int32 properties. No ordering between them, such as lower
    /// below upper, is enforced here.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetVerticalAxisLowerSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisLowerSpace;
    }

    internal unsafe static void ScatterPlotDispSetVerticalAxisLowerSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 verticalAxisLowerSpace) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisLowerSpace = verticalAxisLowerSpace;
    }

    internal unsafe static System.Int32 ScatterPlotDispGetVerticalAxisUpperSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisUpperSpace;
    }

    internal unsafe static void ScatterPlotDispSetVerticalAxisUpperSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 verticalAxisUpperSpace) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisUpperSpace = verticalAxisUpperSpace;
    }

    /// <summary>
    /// The unit text has only a setter here, so native code cannot read it back through this class.
    /// Module1.bgs builds the managed String from two values that Module1.etr and Module1.ets take
    /// from the ATL object, with the second cast to uint. Every string setter in this class uses
    /// these same three calls.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetVerticalAxisUnit(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, ATL.l* verticalAxisUnit) {
        String managedVerticalAxisUnit = Module1.bgs(Module1.etr((ATL.ag*)(verticalAxisUnit)), ((uint)(Module1.ets((ATL.ag*)(verticalAxisUnit)))));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).VerticalAxisUnit = managedVerticalAxisUnit;
    }

    /// <summary>
    /// Horizontal counterpart of the vertical scale interval, exchanged as a Double in the same
    /// way.
    /// </summary>
    internal unsafe static System.Double ScatterPlotDispGetHorizontalAxisScaleInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisScaleInterval;
    }

    internal unsafe static void ScatterPlotDispSetHorizontalAxisScaleInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Double horizontalAxisScaleInterval) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisScaleInterval = horizontalAxisScaleInterval;
    }

    /// <summary>
    /// Integer value interval for the horizontal axis, separate from the Double interval above.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetHorizontalAxisScaleValInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisScaleValInterval;
    }

    internal unsafe static void ScatterPlotDispSetHorizontalAxisScaleValInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 horizontalAxisScaleValInterval) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisScaleValInterval = horizontalAxisScaleValInterval;
    }

    /// <summary>
    /// Horizontal fractional digit setting, passed as an Int32 in both directions.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetHorizontalAxisScaleValFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisScaleValFractionalDigit;
    }

    internal unsafe static void ScatterPlotDispSetHorizontalAxisScaleValFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 horizontalAxisScaleValFractionalDigit) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisScaleValFractionalDigit = horizontalAxisScaleValFractionalDigit;
    }

    /// <summary>
    /// Range flag for the horizontal axis, set independently of the vertical one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgHorizontalAxisRangeAutoCalc(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgHorizontalAxisRangeAutoCalc;
    }

    internal unsafe static void ScatterPlotDispSetFlgHorizontalAxisRangeAutoCalc(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgHorizontalAxisRangeAutoCalc) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgHorizontalAxisRangeAutoCalc = flgHorizontalAxisRangeAutoCalc;
    }

    /// <summary>
    /// Horizontal lower space, with no relation to the upper space checked here.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetHorizontalAxisLowerSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisLowerSpace;
    }

    internal unsafe static void ScatterPlotDispSetHorizontalAxisLowerSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 horizontalAxisLowerSpace) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisLowerSpace = horizontalAxisLowerSpace;
    }

    /// <summary>
    /// Horizontal upper space, exchanged as a raw Int32.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetHorizontalAxisUpperSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisUpperSpace;
    }

    internal unsafe static void ScatterPlotDispSetHorizontalAxisUpperSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 horizontalAxisUpperSpace) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisUpperSpace = horizontalAxisUpperSpace;
    }

    /// <summary>
    /// Set-only, like the vertical unit, and built by the same Module1.bgs, etr and ets sequence.
    /// </summary>
    internal unsafe static void ScatterPlotDispSetHorizontalAxisUnit(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, ATL.l* horizontalAxisUnit) {
        String managedHorizontalAxisUnit = Module1.bgs(Module1.etr((ATL.ag*)(horizontalAxisUnit)), ((uint)(Module1.ets((ATL.ag*)(horizontalAxisUnit)))));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).HorizontalAxisUnit = managedHorizontalAxisUnit;
    }

    /// <summary>
    /// Frame display and frame color are separate properties, so turning the frame off leaves its
    /// stored color as it was.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgFrameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgFrameDisplay;
    }

    internal unsafe static void ScatterPlotDispSetFlgFrameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgFrameDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgFrameDisplay = flgFrameDisplay;
    }

    /// <summary>
    /// The frame color is an Int16, like the other colors in this class.
    /// </summary>
    internal unsafe static System.Int16 ScatterPlotDispGetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FrameColor;
    }

    internal unsafe static void ScatterPlotDispSetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int16 frameColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FrameColor = frameColor;
    }

    /// <summary>
    /// The regression line flag, style and color are three separate properties. Clearing the flag
    /// does not reset the other two.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ScatterPlotDispGetFlgRegressionLineDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgRegressionLineDisplay;
    }

    internal unsafe static void ScatterPlotDispSetFlgRegressionLineDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] Boolean flgRegressionLineDisplay) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).FlgRegressionLineDisplay = flgRegressionLineDisplay;
    }

    /// <summary>
    /// The regression line style is a raw Int32 with no mapping done here.
    /// </summary>
    internal unsafe static System.Int32 ScatterPlotDispGetRegressionLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).RegressionLineStyle;
    }

    internal unsafe static void ScatterPlotDispSetRegressionLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int32 regressionLineStyle) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).RegressionLineStyle = regressionLineStyle;
    }

    /// <summary>
    /// The regression line color is an Int16, matching the other color accessors.
    /// </summary>
    internal unsafe static System.Int16 ScatterPlotDispGetRegressionLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).RegressionLineColor;
    }

    internal unsafe static void ScatterPlotDispSetRegressionLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotDispProxy* o, System.Int16 regressionLineColor) {
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotDisp)Module1.bjs((n*)((IntPtr)o + 4))).RegressionLineColor = regressionLineColor;
    }

    /// <summary>
    /// Same pattern as the relative frequency Assign: both proxies go to Module1.ddu and the left
    /// pointer is returned.
    /// </summary>
    internal unsafe static Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotMainProxy* ScatterPlotMainProxyAssign(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotMainProxy* r) {

        Module1.ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o), (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r));
        
        return o;
    }

    /// <summary>
    /// Shows the ScatterPlotMain dialog owned by hwndOwner with the same result mapping: true gives
    /// 1, while false or no value gives 2.
    /// </summary>
    internal unsafe static UInt32 ScatterPlotMainShowDialog(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotMainProxy* o, HWND__* hwndOwner) {
        Boolean _true = true;
        IntPtr windowHandle = new System.IntPtr(hwndOwner);
        Nullable<Boolean> result = ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotMain)Module1.bjs((n*)((IntPtr)o + 4))).ShowDialog(windowHandle);

        // HasValue is checked first, so a dialog that returns no value yields 2 rather than an
        // exception from reading Value.
        if ((result.HasValue == true) && (result.Value == _true))
            return 1;
        else
            return 2;
    }

    /// <summary>
    /// The handler proxy's object must be an
    /// EventHandler&lt;CheckCommandEventArgs&lt;ScatterPlotObjectData&gt;&gt;. A handler built for
    /// the relative frequency dialog's data type makes this cast throw.
    /// </summary>
    internal unsafe static void ScatterPlotMainAddCheckCommand(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotCheckCommandEventHandlerProxy* checkCommandEventHandler) {
        System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotObjectData>> checkCommandEventHandler2 = (System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotObjectData>>)Module1.bjs((n*)((IntPtr)checkCommandEventHandler + 4));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotMain)Module1.bjs((n*)((IntPtr)o + 4))).CheckCommand += checkCommandEventHandler2;
    }

    /// <summary>
    /// Removal only succeeds for a delegate equal to one added before. An unknown delegate leaves
    /// the subscription list unchanged without any error.
    /// </summary>
    internal unsafe static void ScatterPlotMainRemoveCheckCommand(Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CScatterPlotCheckCommandEventHandlerProxy* checkCommandEventHandler) {
        System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotObjectData>> checkCommandEventHandler2 = (System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CheckCommandEventArgs<Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotObjectData>>)Module1.bjs((n*)((IntPtr)checkCommandEventHandler + 4));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.ScatterPlotMain)Module1.bjs((n*)((IntPtr)o + 4))).CheckCommand -= checkCommandEventHandler2;
    }

    /// <summary>
    /// The std.tr1.la overload casts to std.tr1.lb and forwards to Module1.ebt, chosen by pointer
    /// type like the other overloads.
    /// </summary>
    internal unsafe static void ReleaseSharedPointer(std.tr1.la* o) {
        Module1.ebt((std.tr1.lb*)(o));
    }

    /// <summary>
    /// Assign for the service status checker proxy, using the same shared Module1.ddu routine and
    /// returning o.
    /// </summary>
    internal unsafe static Dorlania.CYTETEC.PrintCreator.SprUploader.CServiceStatusCheckerProxy* ServiceStatusCheckerProxyAssign(Dorlania.CYTETEC.PrintCreator.SprUploader.CServiceStatusCheckerProxy* o, Dorlania.CYTETEC.PrintCreator.SprUploader.CServiceStatusCheckerProxy* r) {

        Module1.ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o), (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r));
        
        return o;
    }

    /// <summary>
    /// ServiceStatusChecker has only getters here, so native code can read StatusCode and IsRunning
    /// but cannot set them. Each call reads the property afresh, so repeated calls can return
    /// different values if the object changes them between calls.
    /// </summary>
    internal unsafe static System.Int32 ServiceStatusCheckerGetStatusCode(Dorlania.CYTETEC.PrintCreator.SprUploader.CServiceStatusCheckerProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.SprUploader.ServiceStatusChecker)Module1.bjs((n*)((IntPtr)o + 4))).StatusCode;
    }

    /// <summary>
    /// IsRunning is returned as one byte through MarshalAs U1, like every Boolean getter in this
    /// class.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static Boolean ServiceStatusCheckerGetIsRunning(Dorlania.CYTETEC.PrintCreator.SprUploader.CServiceStatusCheckerProxy* o) {
        return ((Dorlania.CYTETEC.PrintCreator.SprUploader.ServiceStatusChecker)Module1.bjs((n*)((IntPtr)o + 4))).IsRunning;
    }

    /// <summary>
    /// Assign for the SprFileInfo proxy, handing both pointers to Module1.ddu and returning the
    /// left one.
    /// </summary>
    internal unsafe static Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* SprFileInfoProxyAssign(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* o, Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* r) {

        Module1.ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o), (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r));
        
        return o;
    }

    /// <summary>
    /// SprFileInfo has only setters here, so its names can be written from native code but not read
    /// back. Each string is rebuilt by Module1.bgs from the etr and ets values of its ATL argument
    /// before it is assigned.
    /// </summary>
    internal unsafe static void SprFileInfoSetFileName(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* o, ATL.l* fileName) {
        String managedFileName = Module1.bgs(Module1.etr((ATL.ag*)(fileName)), ((uint)(Module1.ets((ATL.ag*)(fileName)))));
        ((Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo)Module1.bjs((n*)((IntPtr)o + 4))).FileName = managedFileName;
    }

    /// <summary>
    /// The folder name is converted and stored independently of the file name. The caller sets each
    /// one by a separate call.
    /// </summary>
    internal unsafe static void SprFileInfoSetFolderName(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* o, ATL.l* folderName) {
        String managedFolderName = Module1.bgs(Module1.etr((ATL.ag*)(folderName)), ((uint)(Module1.ets((ATL.ag*)(folderName)))));
        ((Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo)Module1.bjs((n*)((IntPtr)o + 4))).FolderName = managedFolderName;
    }

    /// <summary>
    /// The temp file name follows the same conversion, and the property receives a new managed
    /// String built on every call.
    /// </summary>
    internal unsafe static void SprFileInfoSetTempFileName(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* o, ATL.l* tempFileName) {
        String managedTempFileName = Module1.bgs(Module1.etr((ATL.ag*)(tempFileName)), ((uint)(Module1.ets((ATL.ag*)(tempFileName)))));
        ((Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo)Module1.bjs((n*)((IntPtr)o + 4))).TempFileName = managedTempFileName;
    }
}
