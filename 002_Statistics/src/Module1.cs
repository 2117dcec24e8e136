/*
 * Gives each statistics proxy type, and each event-args and event-handler type, small typed entry
 * points that reinterpret the typed pointer and forward it to a shared routine. Two-pointer
 * methods take a destination o and a source r, hand both to ddu as CManagedObjectProxy pointers,
 * and return o unchanged so the result can be used inside a larger expression. Event handler types
 * also get a form that works on two parts at byte offsets 8 and 16, and single-pointer methods
 * forward to ddt or to a per-event routine. None of the methods keeps state; every effect comes
 * from the routines they call.
 */
using Dorlania.CYTETEC.Common.Proxy;
using Dorlania.CYTETEC.PrintCreator.Statistics;

unsafe partial class Module1
{
	/// <summary>
	/// Every plain two-pointer method below follows this shape. The cast only changes the static
	/// pointer type, so the object at o must begin with the CManagedObjectProxy part that ddu works
	/// on. The pointer returned is always o, never r.
	/// </summary>
	internal static CFrequenciesProxy* bll(CFrequenciesProxy* o, CFrequenciesProxy* r)
	{
		// Neither pointer is checked before the call, so ddu decides how a null o or r, or o equal
		// to r, is handled.
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CFrequencyDataProxy* blo(CFrequencyDataProxy* o, CFrequencyDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CStatisticsObjectBaseDataProxy* blr(CStatisticsObjectBaseDataProxy* o, CStatisticsObjectBaseDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CExistingClassDataProxy* blu(CExistingClassDataProxy* o, CExistingClassDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CExistingDataProxy* blx(CExistingDataProxy* o, CExistingDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CExistingDataListProxy* bma(CExistingDataListProxy* o, CExistingDataListProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CFontSizePairProxy* bmd(CFontSizePairProxy* o, CFontSizePairProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CStatisticsGlobalSettingsProxy* bmg(CStatisticsGlobalSettingsProxy* o, CStatisticsGlobalSettingsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CDialogCommonParamProxy* bmj(CDialogCommonParamProxy* o, CDialogCommonParamProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CValueListProxy* bmm(CValueListProxy* o, CValueListProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CCalcValueEventArgsProxy* bmp(CCalcValueEventArgsProxy* o, CCalcValueEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	/// <summary>
	/// Handles an aq as two parts rather than as one managed proxy: a CManagedObjectProxy region
	/// starting 8 bytes in and a std.tr1.bl region starting 16 bytes in. The first 8 bytes are
	/// passed to neither routine.
	/// </summary>
	internal static aq* bms(aq* o, aq* r)
	{
		// The proxy part goes through ddu before buc handles the second part. Both calls use the
		// same offsets on o and r, so the two objects are assumed to share one layout.
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		buc((std.tr1.bl*)((byte*)o + 16), (std.tr1.bl*)((byte*)r + 16));
		return o;
	}

	/// <summary>
	/// bmu accepts a CCalcValueEventHandler but passes it to btv as an aq, so the handler type and
	/// aq are treated as having the same layout.
	/// </summary>
	internal static void bmu(CCalcValueEventHandler* o)
	{
		btv((aq*)o);
	}

	/// <summary>
	/// Repeats bms step for step, with the same offsets and the same ddu-then-buc order. If either
	/// type's layout changes, this method, bms and the cast in bmu have to change together.
	/// </summary>
	internal static CCalcValueEventHandler* bmv(CCalcValueEventHandler* o, CCalcValueEventHandler* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		buc((std.tr1.bl*)((byte*)o + 16), (std.tr1.bl*)((byte*)r + 16));
		return o;
	}

	/// <summary>
	/// Single-pointer form: bb goes to ddt as a CManagedObjectProxy with no offset, unlike the
	/// aq-based methods, which shift by 8 bytes first.
	/// </summary>
	internal static void bmy(bb* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	/// <summary>
	/// The handler proxy has a two-pointer ddu form here and a single-pointer ddt form in bnc. Each
	/// of the seven event handler proxy types in this file has the same pair.
	/// </summary>
	internal static CCalcValueEventHandlerProxy* bna(CCalcValueEventHandlerProxy* o, CCalcValueEventHandlerProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	/// <summary>
	/// Forwards o to ddt unchanged and returns nothing; unlike the two-pointer forms, it has no
	/// source object.
	/// </summary>
	internal static void bnc(CCalcValueEventHandlerProxy* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	/// <summary>
	/// CValueList2ColsProxy uses the plain one-step form; only the event handler composites get the
	/// two-part form.
	/// </summary>
	internal static CValueList2ColsProxy* bne(CValueList2ColsProxy* o, CValueList2ColsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	/// <summary>
	/// The CCalcValue2Cols, LoadExistingData and four check-command groups that follow repeat the
	/// CCalcValue sequence. That sequence is: args proxy through ddu, a two-part composite, a
	/// handler forwarded to a per-event routine, a two-part handler, a ddt single form, and a
	/// handler proxy with both ddu and ddt forms.
	/// </summary>
	internal static CCalcValue2ColsEventArgsProxy* bnh(CCalcValue2ColsEventArgsProxy* o, CCalcValue2ColsEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	/// <summary>
	/// Same two-part handling as bms, but the region at 16 bytes is a std.tr1.bm handled by buk.
	/// Each later composite pairs with its own std.tr1 type and routine: au with bn and bus, av
	/// with bo and bva, aw with bp and bvi, ax with bq and bvq, ay with br and bvy.
	/// </summary>
	internal static at* bnk(at* o, at* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		buk((std.tr1.bm*)((byte*)o + 16), (std.tr1.bm*)((byte*)r + 16));
		return o;
	}

	/// <summary>
	/// Mirrors bmu: the handler is passed to bud as an at, and bnn keeps the same 8 and 16 byte
	/// offsets as bnk.
	/// </summary>
	internal static void bnm(CCalcValue2ColsEventHandler* o)
	{
		bud((at*)o);
	}

	internal static CCalcValue2ColsEventHandler* bnn(CCalcValue2ColsEventHandler* o, CCalcValue2ColsEventHandler* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		buk((std.tr1.bm*)((byte*)o + 16), (std.tr1.bm*)((byte*)r + 16));
		return o;
	}

	/// <summary>
	/// bc is the 2Cols counterpart of bb and goes to ddt whole, with no offset.
	/// </summary>
	internal static void bnq(bc* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CCalcValue2ColsEventHandlerProxy* bns(CCalcValue2ColsEventHandlerProxy* o, CCalcValue2ColsEventHandlerProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static void bnu(CCalcValue2ColsEventHandlerProxy* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CLoadExistingDataEventArgsProxy* bnw(CLoadExistingDataEventArgsProxy* o, CLoadExistingDataEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	/// <summary>
	/// The ddu step still comes before the std.tr1.bn step, the same order every two-part method in
	/// this file uses.
	/// </summary>
	internal static au* bnz(au* o, au* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bus((std.tr1.bn*)((byte*)o + 16), (std.tr1.bn*)((byte*)r + 16));
		return o;
	}

	/// <summary>
	/// bob passes the handler to bul as an au, matching the offsets bnz and boc use.
	/// </summary>
	internal static void bob(CLoadExistingDataEventHandler* o)
	{
		bul((au*)o);
	}

	internal static CLoadExistingDataEventHandler* boc(CLoadExistingDataEventHandler* o, CLoadExistingDataEventHandler* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bus((std.tr1.bn*)((byte*)o + 16), (std.tr1.bn*)((byte*)r + 16));
		return o;
	}

	internal static void bof(bd* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CLoadExistingDataEventHandlerProxy* boh(CLoadExistingDataEventHandlerProxy* o, CLoadExistingDataEventHandlerProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static void boj(CLoadExistingDataEventHandlerProxy* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	/// <summary>
	/// The main-base, object-data and display proxies from here through bpy all use the plain
	/// one-step form: ddu only, no offset, o returned.
	/// </summary>
	internal static CStatisticsMainBaseProxy* bol(CStatisticsMainBaseProxy* o, CStatisticsMainBaseProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CStatisticsCommonObjectDataProxy* boo(CStatisticsCommonObjectDataProxy* o, CStatisticsCommonObjectDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CBoxPlotObjectDataProxy* bor(CBoxPlotObjectDataProxy* o, CBoxPlotObjectDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CDataDispProxy* bou(CDataDispProxy* o, CDataDispProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CDataTableObjectDataProxy* box(CDataTableObjectDataProxy* o, CDataTableObjectDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CFrequencyTableDispProxy* bpa(CFrequencyTableDispProxy* o, CFrequencyTableDispProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CFrequencyTableObjectDataProxy* bpd(CFrequencyTableObjectDataProxy* o, CFrequencyTableObjectDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CHistogramDispProxy* bpg(CHistogramDispProxy* o, CHistogramDispProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CHistogramObjectDataProxy* bpj(CHistogramObjectDataProxy* o, CHistogramObjectDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CRelativeFrequencyLinePlotDispProxy* bpm(CRelativeFrequencyLinePlotDispProxy* o, CRelativeFrequencyLinePlotDispProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CRelativeFrequencyDataProxy* bpp(CRelativeFrequencyDataProxy* o, CRelativeFrequencyDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CRelativeFrequencyLinePlotObjectDataProxy* bps(CRelativeFrequencyLinePlotObjectDataProxy* o, CRelativeFrequencyLinePlotObjectDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CScatterPlotDispProxy* bpv(CScatterPlotDispProxy* o, CScatterPlotDispProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CScatterPlotObjectDataProxy* bpy(CScatterPlotObjectDataProxy* o, CScatterPlotObjectDataProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static CDataTableCheckCommandEventArgsProxy* bqb(CDataTableCheckCommandEventArgsProxy* o, CDataTableCheckCommandEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	/// <summary>
	/// The check-command composites keep the same 8 and 16 byte offsets as the calculation and load
	/// composites; the offsets do not depend on the event type.
	/// </summary>
	internal static av* bqe(av* o, av* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bva((std.tr1.bo*)((byte*)o + 16), (std.tr1.bo*)((byte*)r + 16));
		return o;
	}

	/// <summary>
	/// bqg relies on the DataTable handler sharing av's layout, just as bmu does for aq.
	/// </summary>
	internal static void bqg(CDataTableCheckCommandEventHandler* o)
	{
		but((av*)o);
	}

	internal static CDataTableCheckCommandEventHandler* bqh(CDataTableCheckCommandEventHandler* o, CDataTableCheckCommandEventHandler* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bva((std.tr1.bo*)((byte*)o + 16), (std.tr1.bo*)((byte*)r + 16));
		return o;
	}

	internal static void bqk(be* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CDataTableCheckCommandEventHandlerProxy* bqm(CDataTableCheckCommandEventHandlerProxy* o, CDataTableCheckCommandEventHandlerProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static void bqo(CDataTableCheckCommandEventHandlerProxy* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CFrequencyTableCheckCommandEventArgsProxy* bqq(CFrequencyTableCheckCommandEventArgsProxy* o, CFrequencyTableCheckCommandEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static aw* bqt(aw* o, aw* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bvi((std.tr1.bp*)((byte*)o + 16), (std.tr1.bp*)((byte*)r + 16));
		return o;
	}

	internal static void bqv(CFrequencyTableCheckCommandEventHandler* o)
	{
		bvb((aw*)o);
	}

	internal static CFrequencyTableCheckCommandEventHandler* bqw(CFrequencyTableCheckCommandEventHandler* o, CFrequencyTableCheckCommandEventHandler* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bvi((std.tr1.bp*)((byte*)o + 16), (std.tr1.bp*)((byte*)r + 16));
		return o;
	}

	internal static void bqz(bf* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CFrequencyTableCheckCommandEventHandlerProxy* brb(CFrequencyTableCheckCommandEventHandlerProxy* o, CFrequencyTableCheckCommandEventHandlerProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static void brd(CFrequencyTableCheckCommandEventHandlerProxy* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CHistogramCheckCommandEventArgsProxy* brf(CHistogramCheckCommandEventArgsProxy* o, CHistogramCheckCommandEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static ax* bri(ax* o, ax* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bvq((std.tr1.bq*)((byte*)o + 16), (std.tr1.bq*)((byte*)r + 16));
		return o;
	}

	internal static void brk(CHistogramCheckCommandEventHandler* o)
	{
		bvj((ax*)o);
	}

	internal static CHistogramCheckCommandEventHandler* brl(CHistogramCheckCommandEventHandler* o, CHistogramCheckCommandEventHandler* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bvq((std.tr1.bq*)((byte*)o + 16), (std.tr1.bq*)((byte*)r + 16));
		return o;
	}

	internal static void bro(bg* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CHistogramCheckCommandEventHandlerProxy* brq(CHistogramCheckCommandEventHandlerProxy* o, CHistogramCheckCommandEventHandlerProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static void brs(CHistogramCheckCommandEventHandlerProxy* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CRelativeFrequencyLinePlotCheckCommandEventArgsProxy* bru(CRelativeFrequencyLinePlotCheckCommandEventArgsProxy* o, CRelativeFrequencyLinePlotCheckCommandEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static ay* brx(ay* o, ay* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bvy((std.tr1.br*)((byte*)o + 16), (std.tr1.br*)((byte*)r + 16));
		return o;
	}

	internal static void brz(CRelativeFrequencyLinePlotCheckCommandEventHandler* o)
	{
		bvr((ay*)o);
	}

	internal static CRelativeFrequencyLinePlotCheckCommandEventHandler* bsa(CRelativeFrequencyLinePlotCheckCommandEventHandler* o, CRelativeFrequencyLinePlotCheckCommandEventHandler* r)
	{
		ddu((CManagedObjectProxy*)((byte*)o + 8), (CManagedObjectProxy*)((byte*)r + 8));
		bvy((std.tr1.br*)((byte*)o + 16), (std.tr1.br*)((byte*)r + 16));
		return o;
	}

	/// <summary>
	/// bh, like bb through bg, is passed to ddt at offset zero rather than at the 8-byte proxy
	/// offset the composites use.
	/// </summary>
	internal static void bsd(bh* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	internal static CRelativeFrequencyLinePlotCheckCommandEventHandlerProxy* bsf(CRelativeFrequencyLinePlotCheckCommandEventHandlerProxy* o, CRelativeFrequencyLinePlotCheckCommandEventHandlerProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	internal static void bsh(CRelativeFrequencyLinePlotCheckCommandEventHandlerProxy* o)
	{
		ddt((CManagedObjectProxy*)o);
	}

	/// <summary>
	/// Box-plot check-command args get only this two-pointer ddu form, the same as the other args
	/// proxies.
	/// </summary>
	internal static CBoxPlotCheckCommandEventArgsProxy* bsj(CBoxPlotCheckCommandEventArgsProxy* o, CBoxPlotCheckCommandEventArgsProxy* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}
}
