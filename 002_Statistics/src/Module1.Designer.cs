using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1 {
    internal static unsafe void ConvertToWideChar(char* _dest, uint _size, sbyte* _src, uint _count) {
        if (_size > 2147483647u || _count > 2147483647u) {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        uint o = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
        if (o >= _size || (o == 0u && _size != 1u)) {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check " + "the content of the string and/or locale settings.");
        }
        *(short*)((int)(o * 2u) + (nint)_dest) = 0;
    }
    internal static unsafe string ToManagedString(ATL.l* _from_obj) => bgs(etr((ATL.ag*)_from_obj), (uint)ets((ATL.ag*)_from_obj));
    internal static unsafe double GetClassMinVal(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassMinVal;
    internal static unsafe void SetClassMinVal(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, double classMinVal) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassMinVal = classMinVal;
    internal static unsafe double GetClassMaxVal(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassMaxVal;
    internal static unsafe void SetClassMaxVal(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, double classMaxVal) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassMaxVal = classMaxVal;
    internal static unsafe double GetClassRange(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassRange;
    internal static unsafe void SetClassRange(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, double classRange) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassRange = classRange;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgDiscrete(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgDiscrete;
    internal static unsafe void SetFlgDiscrete(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgDiscrete) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgDiscrete = flgDiscrete;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgUseData(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgUseData;
    internal static unsafe void SetFlgUseData(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgUseData) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgUseData = flgUseData;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCalcValueType(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).CalcValueType;
    internal static unsafe void SetCalcValueType(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool calcValueType) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).CalcValueType = calcValueType;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgHorizontalDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgHorizontalDisplay;
    internal static unsafe void SetFlgHorizontalDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgHorizontalDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgHorizontalDisplay = flgHorizontalDisplay;
    internal static unsafe int GetFlgBoxPlotDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int* flgBoxPlotDisplay, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp r = (Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4));
        return cvu(flgBoxPlotDisplay, buffLength, r.FlgBoxPlotDisplay);
    }
    internal static unsafe void SetFlgBoxPlotDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int* flgBoxPlotDisplay, int length) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgBoxPlotDisplay = cvv(flgBoxPlotDisplay, length);
    internal static unsafe int GetBoxPlotLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, short* boxPlotLineColor, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp r = (Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4));
        return bjx(boxPlotLineColor, buffLength, r.BoxPlotLineColor);
    }
    internal static unsafe void SetBoxPlotLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, short* boxPlotLineColor, int length) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotLineColor = ObjFromNativeInt16Ptr(boxPlotLineColor, length);
    internal static unsafe int GetBoxPlotLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int* boxPlotLineStyle, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp r = (Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4));
        return bjz(boxPlotLineStyle, buffLength, r.BoxPlotLineStyle);
    }
    internal static unsafe void SetBoxPlotLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int* boxPlotLineStyle, int length) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotLineStyle = ObjFromNativeInt32Ptr(boxPlotLineStyle, length);
    internal static unsafe int GetBoxPlotMeshColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, short* boxPlotMeshColor, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp r = (Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4));
        return bjx(boxPlotMeshColor, buffLength, r.BoxPlotMeshColor);
    }
    internal static unsafe void SetBoxPlotMeshColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, short* boxPlotMeshColor, int length) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotMeshColor = ObjFromNativeInt16Ptr(boxPlotMeshColor, length);
    internal static unsafe int GetBoxPlotMeshStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int* boxPlotMeshStyle, int buffLength) {
        Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp r = (Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4));
        return bjz(boxPlotMeshStyle, buffLength, r.BoxPlotMeshStyle);
    }
    internal static unsafe void SetBoxPlotMeshStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int* boxPlotMeshStyle, int length) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotMeshStyle = ObjFromNativeInt32Ptr(boxPlotMeshStyle, length);
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgMeanValDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgMeanValDisplay;
    internal static unsafe void SetFlgMeanValDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgMeanValDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgMeanValDisplay = flgMeanValDisplay;
    internal static unsafe double GetBoxPlotScale(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotScale;
    internal static unsafe void SetBoxPlotScale(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, double boxPlotScale) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotScale = boxPlotScale;
    internal static unsafe double GetBoxPlotEdgeScale(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotEdgeScale;
    internal static unsafe void SetBoxPlotEdgeScale(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, double boxPlotEdgeScale) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).BoxPlotEdgeScale = boxPlotEdgeScale;
    internal static unsafe int GetGridLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).GridLineStyle;
    internal static unsafe void SetGridLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int gridLineStyle) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).GridLineStyle = gridLineStyle;
    internal static unsafe short GetGridLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).GridLineColor;
    internal static unsafe void SetGridLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, short gridLineColor) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).GridLineColor = gridLineColor;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgGridClassDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgGridClassDisplay;
    internal static unsafe void SetFlgGridClassDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgGridClassDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgGridClassDisplay = flgGridClassDisplay;
    internal static unsafe short GetAxisColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).AxisColor;
    internal static unsafe void SetAxisColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, short axisColor) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).AxisColor = axisColor;
    internal static unsafe int GetAxisTopStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).AxisTopStyle;
    internal static unsafe void SetAxisTopStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int axisTopStyle) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).AxisTopStyle = axisTopStyle;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgAxisUnitDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgAxisUnitDisplay;
    internal static unsafe void SetFlgAxisUnitDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgAxisUnitDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgAxisUnitDisplay = flgAxisUnitDisplay;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgBoxAxisDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgBoxAxisDisplay;
    internal static unsafe void SetFlgBoxAxisDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgBoxAxisDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgBoxAxisDisplay = flgBoxAxisDisplay;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgDataNameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgDataNameDisplay;
    internal static unsafe void SetFlgDataNameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgDataNameDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgDataNameDisplay = flgDataNameDisplay;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgClassAxisDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisDisplay;
    internal static unsafe void SetFlgClassAxisDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisDisplay = flgClassAxisDisplay;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgClassValueDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassValueDisplay;
    internal static unsafe void SetFlgClassValueDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassValueDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassValueDisplay = flgClassValueDisplay;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgClassAxisScaleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisScaleDisplay;
    internal static unsafe void SetFlgClassAxisScaleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisScaleDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisScaleDisplay = flgClassAxisScaleDisplay;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgClassAxisScaleValDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisScaleValDisplay;
    internal static unsafe void SetFlgClassAxisScaleValDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisScaleValDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisScaleValDisplay = flgClassAxisScaleValDisplay;
    internal static unsafe int GetClassAxisScaleValInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassAxisScaleValInterval;
    internal static unsafe void SetClassAxisScaleValInterval(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int classAxisScaleValInterval) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassAxisScaleValInterval = classAxisScaleValInterval;
    internal static unsafe void SetClassAxisUnit(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, ATL.l* classAxisUnit) {
        string r = bgs(etr((ATL.ag*)classAxisUnit), (uint)ets((ATL.ag*)classAxisUnit));
        ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassAxisUnit = r;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgClassAxisRangeAutoCalc(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisRangeAutoCalc;
    internal static unsafe void SetFlgClassAxisRangeAutoCalc(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgClassAxisRangeAutoCalc) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgClassAxisRangeAutoCalc = flgClassAxisRangeAutoCalc;
    internal static unsafe int GetClassAxisLowerSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassAxisLowerSpace;
    internal static unsafe void SetClassAxisLowerSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int classAxisLowerSpace) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassAxisLowerSpace = classAxisLowerSpace;
    internal static unsafe int GetClassAxisUpperSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassAxisUpperSpace;
    internal static unsafe void SetClassAxisUpperSpace(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int classAxisUpperSpace) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassAxisUpperSpace = classAxisUpperSpace;
    internal static unsafe int GetClassFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassFractionalDigit;
    internal static unsafe void SetClassFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, int classFractionalDigit) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).ClassFractionalDigit = classFractionalDigit;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetFlgFrameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgFrameDisplay;
    internal static unsafe void SetFlgFrameDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgFrameDisplay) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FlgFrameDisplay = flgFrameDisplay;
    internal static unsafe short GetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FrameColor;
    internal static unsafe void SetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CBoxPlotDispProxy* o, short frameColor) => ((Dorlania.CYTETEC.PrintCreator.Statistics.BoxPlotDisp)UnmanagedToManaged((n*)((nint)o + 4))).FrameColor = frameColor;
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGCHandle(n* o) {
        IntPtr r = new IntPtr(*(int*)o);
        GCHandle t = (GCHandle)r;
        t.Free();
        *(int*)o = 0;
    }
    [SecuritySafeCritical]
    internal static unsafe object UnmanagedToManaged(n* o) {
        IntPtr r = new IntPtr(*(int*)o);
        GCHandle t = (GCHandle)r;
        return t.Target;
    }
    internal static unsafe void DestroyCharBuffer(msclr.interop.details.p* o) => ett((void*)*(int*)o);
    internal static unsafe void DestroyWideCharBuffer(msclr.interop.details.q* o) => ett((void*)*(int*)o);
    internal static unsafe void DestroyReferenceCount(std.tr1.m* o) => bjw((std.tr1.s*)o);
    internal static unsafe short[] ObjFromNativeInt16Ptr(short* nativeArray, int length) {
        int o;
        short[] r = new short[length];
        if (nativeArray == null) {
            return r;
        }
        o = 0;
        if (0 < length) {
            do {
                r[o] = *(short*)(o * 2 + (nint)nativeArray);
                checked {
                    o++;
                }
            } while (o < length);
        }
        return r;
    }
    internal static unsafe int[] ObjFromNativeInt32Ptr(int* nativeArray, int length) {
        int o;
        int[] r = new int[length];
        if (nativeArray == null) {
            return r;
        }
        o = 0;
        if (0 < length) {
            do {
                r[o] = *(int*)(o * 4 + (nint)nativeArray);
                checked {
                    o++;
                }
            } while (o < length);
        }
        return r;
    }
    internal static unsafe void* GetDeleter(std.tr1._Ref_count_base* o, type_info* r) => null;
    internal static unsafe void BoolFunction(std._Bool_struct* o) {
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CVariateLabelProxy* AssignVariateLabelProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CVariateLabelProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CVariateLabelProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CVariateLabelsProxy* AssignVariateLabelsProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CVariateLabelsProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CVariateLabelsProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CVariateDataProxy* AssignVariateDataProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CVariateDataProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CVariateDataProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CVariateDatasProxy* AssignVariateDatasProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CVariateDatasProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CVariateDatasProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy* AssignStatsDataProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CClassDataProxy* AssignClassDataProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CClassDataProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CClassDataProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CClassDatasProxy* AssignClassDatasProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CClassDatasProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CClassDatasProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
    internal static unsafe Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyProxy* AssignFrequencyProxy(Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CFrequencyProxy* r) {
        ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)o, (Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)r);
        return o;
    }
}
