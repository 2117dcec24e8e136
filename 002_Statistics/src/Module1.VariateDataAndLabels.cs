/*
 * Connects native proxy structures to managed statistics objects, and manages growable arrays of
 * reference-counted proxy elements. There are three parallel sets of array routines, for
 * CVariateDatasProxy, CVariateDataProxy and CVariateLabelProxy elements. Each array is read as
 * three words: buffer start at offset 0, end of stored elements at 4 and end of storage at 8, with
 * another member at offset 12. Each element is 8 bytes: a proxy pointer followed by a
 * control-block pointer. Appends first make room when end equals end-of-storage and then
 * copy-construct at the end. Teardown routines process the elements, free the buffer and zero the
 * three words. The remaining methods each get a managed object through bjs from the field at
 * offset 4 of a proxy, then read or write one property on it.
 */
using System;
using System.Runtime.InteropServices;
using std;
using std.tr1;
using Dorlania.CYTETEC.Common.Proxy;
using Dorlania.CYTETEC.PrintCreator.PrintControls;
using Dorlania.CYTETEC.PrintCreator.Statistics;

internal partial class Module1
{
	/// <summary>
	/// Appends a copy of *_Val to the array at o. When _Val lies inside the array's own buffer, it
	/// is first turned into an index so the source can be found again if eka changes the buffer
	/// start. For example, start 0x1000 and _Val 0x1010 give index 2, and the copy is then read
	/// from the current start plus 16.
	/// </summary>
	internal static unsafe void ejx(mt* o, hd* _Val)
	{
		uint num1;
		int num2;
		// num1 is the current end of stored elements, which is also where the new element is
		// written.
		num1 = (uint)((int*)((byte*)o + 4))[0];
		// The unsigned compares are true only when start <= _Val < end, meaning _Val is an element
		// of this same array.
		num2 = ((num1 > (uint)_Val) && ((uint)((int*)o)[0] <= (uint)_Val)) ? 1 : 0;
		if ((byte)num2 != 0)
		{
			uint num3 = (uint)(((byte*)_Val - (byte*)*(int*)o) >> 3);
			// End equal to end-of-storage means no free slot is left, so eka is called with 1
			// before anything is written at end.
			if (num1 == ((uint*)((byte*)o + 8))[0])
			{
				eka((mt*)o, 1u);
			}
			// Builds the new element at the old end from the element located again by index, then
			// advances end by one 8-byte element.
			ekd((mw*)((byte*)o + 12), *(hd**)((byte*)o + 4), (hd*)(*(int*)o + (int)(num3 * 8u)));
			*(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
		}
		else
		{
			if (num1 == ((uint*)((byte*)o + 8))[0])
			{
				eka((mt*)o, 1u);
			}
			// The source lies outside the buffer, so its address is unaffected by eka and is
			// copied directly.
			ekj(*(hd**)((byte*)o + 4), (hd*)_Val);
			*(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
		}
	}

	/// <summary>
	/// Frees the block at _Ptr; o and the count argument are not used.
	/// </summary>
	internal static unsafe void ekc(mw* o, hd* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Copy-constructs an element at _Pdest from _Src. Both destination words are zeroed first, so
	/// the slot stays empty when the source has no control block or when ceu returns false. Only
	/// when ceu returns true does cnc fill the slot from the source's proxy pointer and control
	/// block. A null _Pdest does nothing.
	/// </summary>
	internal static unsafe void ekd(mw* _Alval, hd* _Pdest, hd* _Src)
	{
		std.tr1._Ref_count_base* _Rep;
		CVariateDatasProxy* _Ptr0;
		hd* _Ptr1;
		int _Cpy = 0;
		_Ptr1 = _Pdest;
		try
		{
			if (_Pdest == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Pdest = 0;
				*(int*)((byte*)_Pdest + 4) = 0;
				// Word 1 of an element holds the reference-count control block, and word 0 holds
				// the proxy pointer.
				_Rep = ((std.tr1._Ref_count_base**)_Src)[1];
				_Ptr0 = ((CVariateDatasProxy**)_Src)[0];
				if (_Rep == null)
				{
					_Cpy = 1;
				}
				else if (!ceu(_Rep))
				{
					_Cpy = 1;
				}
				else
				{
					cnc((hh*)_Pdest, _Ptr0, _Rep);
					_Cpy = 1;
				}
			}
		}
		finally
		{
			// Every path through the try sets _Cpy to 1, so this delete runs only when an
			// exception leaves the try before that happens.
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, (void*)_Pdest);
			}
		}
	}

	/// <summary>
	/// Forwards the range and destination to ekv, together with the member at offset 12, a zero and
	/// a default iterator tag.
	/// </summary>
	internal static unsafe hd* eke(mt* o, hd* _First, hd* _Last, hd* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag _Unchecked_type;
		_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
		return ekv(_First, _Last, _Ptr, (mw*)((byte*)o + 12), 0, _Unchecked_type);
	}

	/// <summary>
	/// Performs the same construction as ekd but takes no allocator argument; ejx uses it when the
	/// source is outside the array.
	/// </summary>
	internal static unsafe void ekj(hd* _Ptr, hd* _Val)
	{
		std.tr1._Ref_count_base* _Rep;
		CVariateDatasProxy* _Ptr0;
		hd* _Ptr1;
		void* _Ptr2;
		_Ptr1 = _Ptr;
		_Ptr2 = (void*)_Ptr;
		int _Cpy = 0;
		try
		{
			if (_Ptr == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Ptr = 0;
				*(int*)((byte*)_Ptr + 4) = 0;
				_Rep = ((std.tr1._Ref_count_base**)_Val)[1];
				_Ptr0 = ((CVariateDatasProxy**)_Val)[0];
				if (_Rep == null)
				{
					_Cpy = 1;
				}
				else if (!ceu(_Rep))
				{
					_Cpy = 1;
				}
				else
				{
					cnc((hh*)_Ptr, _Ptr0, _Rep);
					_Cpy = 1;
				}
			}
		}
		finally
		{
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, _Ptr2);
			}
		}
	}

	/// <summary>
	/// Empties the array at o. When a buffer exists, it calls euc, has eki process every element in
	/// [start, end), then frees the buffer; after that all three words are zeroed. Bit 0 of r also
	/// frees o itself, so r = 1 releases the structure while r = 0 only clears it; o is returned in
	/// both cases.
	/// </summary>
	internal static unsafe void* ekk(mt* o, uint r)
	{
		std._Nonscalar_ptr_iterator_tag _Unchecked_type;
		if (*(int*)o != 0)
		{
			euc((std._Container_base0*)o);
			_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
			// The elements are handled before the buffer holding them is freed on the next line.
			eki(*(hd**)o, *(hd**)((byte*)o + 4), (mw*)((byte*)o + 12), _Unchecked_type);
			delete((void*)((int*)o)[0]);
		}
		*(int*)o = 0;
		*(int*)((byte*)o + 4) = 0;
		*(int*)((byte*)o + 8) = 0;
		if ((r & 1u) != 0u)
		{
			delete((void*)o);
		}
		return o;
	}

	/// <summary>
	/// Releases the array whose pointer is held at offset 12 of o, using the same teardown as ekk,
	/// and then always frees the array structure. A null pointer there means nothing is done, and
	/// the pointer at offset 12 itself is not cleared.
	/// </summary>
	internal static unsafe void ekp(na* o)
	{
		mt* ptr0;
		ptr0 = ((mt**)((byte*)o + 12))[0];
		if (ptr0 != null)
		{
			if (*(int*)ptr0 != 0)
			{
				euc((std._Container_base0*)ptr0);
				std._Nonscalar_ptr_iterator_tag _Unchecked_type;
				_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
				eki(*(hd**)ptr0, *(hd**)((byte*)ptr0 + 4), (mw*)((byte*)ptr0 + 12), _Unchecked_type);
				delete((void*)((int*)ptr0)[0]);
			}
			*(int*)ptr0 = 0;
			*(int*)((byte*)ptr0 + 4) = 0;
			*(int*)((byte*)ptr0 + 8) = 0;
			delete((void*)ptr0);
		}
	}

	/// <summary>
	/// Moves the element at _Src into _Pdest. The destination is zeroed and then its two words are
	/// swapped with the source's, so the source ends with both words zero. No reference count is
	/// touched, because ownership simply changes slots.
	/// </summary>
	internal static unsafe void eky(mw* _Alval, hd* _Pdest, hd* _Src)
	{
		std.tr1._Ref_count_base** _Storeptr;
		hd* _Ptr0;
		CVariateDatasProxy* _Tmp;
		std.tr1._Ref_count_base* _Rep;
		hd* _Ptr1;
		_Ptr1 = _Pdest;
		int _Cpy = 0;
		try
		{
			if (_Pdest == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Pdest = 0;
				_Ptr0 = (hd*)((byte*)_Pdest + 4);
				*(int*)_Ptr0 = 0;
				if (_Pdest == _Src)
				{
					_Cpy = 1;
				}
				else
				{
					_Storeptr = (std.tr1._Ref_count_base**)_Ptr0;
					_Rep = *_Storeptr;
					*_Storeptr = ((std.tr1._Ref_count_base**)_Src)[1];
					((std.tr1._Ref_count_base**)_Src)[1] = _Rep;
					_Tmp = ((CVariateDatasProxy**)_Pdest)[0];
					((CVariateDatasProxy**)_Pdest)[0] = ((CVariateDatasProxy**)_Src)[
						0];
					((CVariateDatasProxy**)_Src)[0] = _Tmp;
					_Cpy = 1;
				}
			}
		}
		finally
		{
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, (void*)_Pdest);
			}
		}
	}

	/// <summary>
	/// Each font accessor casts the object that bjs returns for the field at offset 4 to StatsFont,
	/// then reads or writes one property. An object of another type there makes the cast throw
	/// InvalidCastException.
	/// </summary>
	internal static unsafe short ela(CStatsFontProxy* o)
	{
		return ((StatsFont)bjs((n*)((byte*)o + 4)))
			.FontNumber;
	}

	internal static unsafe void elb(CStatsFontProxy* o, short fontNumber)
	{
		((StatsFont)bjs((n*)((byte*)o + 4))).FontNumber =
			fontNumber;
	}

	internal static unsafe float elc(CStatsFontProxy* o)
	{
		return ((StatsFont)bjs((n*)((byte*)o + 4))).FontSize
			;
	}

	internal static unsafe void eld(CStatsFontProxy* o, float fontSize)
	{
		((StatsFont)bjs((n*)((byte*)o + 4))).FontSize =
			fontSize;
	}

	/// <summary>
	/// U1 marshals the bool as a single byte for native callers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ele(CStatsFontProxy* o)
	{
		return ((StatsFont)bjs((n*)((byte*)o + 4))).FlgBold;
	}

	internal static unsafe void elf(CStatsFontProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgBold)
	{
		((StatsFont)bjs((n*)((byte*)o + 4))).FlgBold =
			flgBold;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool elg(CStatsFontProxy* o)
	{
		return ((StatsFont)bjs((n*)((byte*)o + 4))).FlgItalic
			;
	}

	internal static unsafe void elh(CStatsFontProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgItalic)
	{
		((StatsFont)bjs((n*)((byte*)o + 4))).FlgItalic =
			flgItalic;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eli(CStatsFontProxy* o)
	{
		return ((StatsFont)bjs((n*)((byte*)o + 4)))
			.FlgUnderline;
	}

	internal static unsafe void elj(CStatsFontProxy* o, [MarshalAs(UnmanagedType.U1)] bool flgUnderline)
	{
		((StatsFont)bjs((n*)((byte*)o + 4))).FlgUnderline
			= flgUnderline;
	}

	/// <summary>
	/// Registers elm with _atexit_m so that it runs at exit.
	/// </summary>
	internal static unsafe void ell()
	{
		_atexit_m((delegate*<void>)&elm);
	}

	/// <summary>
	/// Assigns r to o by passing both, viewed as CManagedObjectProxy, to ddu, and returns o so
	/// assignments can be chained.
	/// </summary>
	internal static unsafe CTemplateSelector* elo(CTemplateSelector* o, CTemplateSelector* r)
	{
		ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
		return o;
	}

	/// <summary>
	/// Shows the template selector dialog with hwndOwner as its owner, then maps the bool? result:
	/// true gives 1, while false and null both give 2.
	/// </summary>
	internal static unsafe uint elr(CTemplateSelector* o, HWND__* hwndOwner)
	{
		bool nullable;
		IntPtr ptr0;
		bool? nullable1;
		nullable = true;
		ptr0 = new IntPtr((void*)hwndOwner);
		nullable1 = ((TemplateSelectorMain)bjs((n*)((byte*
			)o + 4)))
			.ShowTemplateSelectorDialog(ptr0);
		// HasValue is tested along with the value, so a null result does not count as true and
		// falls through to 2.
		if ((nullable1.GetValueOrDefault() == nullable) & nullable1.HasValue)
		{
			return 1u;
		}
		return 2u;
	}

	/// <summary>
	/// Returns the result of PriorDefaultTile as 1 for true and 0 for false.
	/// </summary>
	internal static unsafe int elu(CTemplateSelector* o)
	{
		bool flag1;
		flag1 = ((TemplateSelectorMain)bjs((n*)((byte*)o +
			4)))
			.PriorDefaultTile();
		return (int)(flag1 ? 1 : 0);
	}

	/// <summary>
	/// Each string setter passes the ATL argument's etr result and its ets result, cast to uint, to
	/// bgs, then assigns what bgs returns to the named property.
	/// </summary>
	internal static unsafe void elx(CValueList2ColsProxy* o, ATL.l* covariance)
	{
		((ValueList2Cols)bjs((n*)((byte*)o + 4))).Covariance
			= bgs(etr((ATL.ag*)covariance), (uint)ets((ATL.ag*)covariance));
	}

	internal static unsafe void elz(CValueList2ColsProxy* o, ATL.l* correlationCoefficient)
	{
		((ValueList2Cols)bjs((n*)((byte*)o + 4)))
			.CorrelationCoefficient = bgs(etr((ATL.ag*)correlationCoefficient),
			(uint)ets((ATL.ag*)correlationCoefficient));
	}

	/// <summary>
	/// Reads Frequence and passes it, together with the caller's gj structure, to enj; emc sets
	/// Frequence from enk instead.
	/// </summary>
	internal static unsafe void emb(CValueListProxy* o, gj* frequence)
	{
		ValueList ptr0;
		ptr0 = (ValueList)bjs((n*)((byte*)o + 4));
		enj(frequence, ptr0.Frequence);
	}

	internal static unsafe void emc(CValueListProxy* o, gj* frequence)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Frequence =
			enk(frequence);
	}

	/// <summary>
	/// Follows the same pattern as emb for RelativeFrequence, using enl here and enm in eme.
	/// </summary>
	internal static unsafe void emd(CValueListProxy* o, ko* relativeFrequence)
	{
		ValueList ptr0;
		ptr0 = (ValueList)bjs((n*)((byte*)o + 4));
		enl(relativeFrequence, ptr0.RelativeFrequence);
	}

	internal static unsafe void eme(CValueListProxy* o, ko* relativeFrequence)
	{
		((ValueList)bjs((n*)((byte*)o + 4)))
			.RelativeFrequence = enm(relativeFrequence);
	}

	internal static unsafe void emg(CValueListProxy* o, ATL.l* q1)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Q1 = bgs(etr((ATL.ag
			*)q1), (uint)ets((ATL.ag*)q1));
	}

	internal static unsafe void emi(CValueListProxy* o, ATL.l* q2)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Q2 = bgs(etr((ATL.ag
			*)q2), (uint)ets((ATL.ag*)q2));
	}

	internal static unsafe void emk(CValueListProxy* o, ATL.l* q3)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Q3 = bgs(etr((ATL.ag
			*)q3), (uint)ets((ATL.ag*)q3));
	}

	internal static unsafe void emm(CValueListProxy* o, ATL.l* meanValue)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).MeanValue = bgs(etr(
			(ATL.ag*)meanValue), (uint)ets((ATL.ag*)meanValue));
	}

	internal static unsafe void emo(CValueListProxy* o, ATL.l* medianValue)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).MedianValue = bgs(
			etr((ATL.ag*)medianValue), (uint)ets((ATL.ag*)medianValue));
	}

	internal static unsafe void emq(CValueListProxy* o, ATL.l* modeValue)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).ModeValue = bgs(
			etr((ATL.ag*)modeValue), (uint)ets((ATL.ag*)modeValue));
	}

	internal static unsafe void ems(CValueListProxy* o, ATL.l* minimumValue)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).MinimumValue = bgs(
			etr((ATL.ag*)minimumValue), (uint)ets((ATL.ag*)minimumValue));
	}

	internal static unsafe void emu(CValueListProxy* o, ATL.l* maximumValue)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).MaximumValue = bgs(
			etr((ATL.ag*)maximumValue), (uint)ets((ATL.ag*)maximumValue));
	}

	internal static unsafe void emw(CValueListProxy* o, ATL.l* interquartileRange)
	{
		((ValueList)bjs((n*)((byte*)o + 4)))
			.InterquartileRange = bgs(etr((ATL.ag*)interquartileRange), (uint
			)ets((ATL.ag*)interquartileRange));
	}

	internal static unsafe void emy(CValueListProxy* o, ATL.l* interquartileDistance)
	{
		((ValueList)bjs((n*)((byte*)o + 4)))
			.InterquartileDistance = bgs(etr((ATL.ag*)interquartileDistance),
			(uint)ets((ATL.ag*)interquartileDistance));
	}

	internal static unsafe void ena(CValueListProxy* o, ATL.l* summation)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Summation = bgs(etr(
			(ATL.ag*)summation), (uint)ets((ATL.ag*)summation));
	}

	internal static unsafe void enc(CValueListProxy* o, ATL.l* range)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Range = bgs(etr((ATL.ag*)
			range), (uint)ets((ATL.ag*)range));
	}

	internal static unsafe void ene(CValueListProxy* o, ATL.l* variance)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Variance = bgs(
			etr((ATL.ag*)variance), (uint)ets((ATL.ag*)variance));
	}

	internal static unsafe void eng(CValueListProxy* o, ATL.l* magnitude)
	{
		((ValueList)bjs((n*)((byte*)o + 4))).Magnitude = bgs(
			etr((ATL.ag*)magnitude), (uint)ets((ATL.ag*)magnitude));
	}

	internal static unsafe void eni(CValueListProxy* o, ATL.l* standardDeviation)
	{
		((ValueList)bjs((n*)((byte*)o + 4)))
			.StandardDeviation = bgs(etr((ATL.ag*)standardDeviation), (uint
			)ets((ATL.ag*)standardDeviation));
	}

	/// <summary>
	/// Reads Data from the managed VariateData; enp writes it.
	/// </summary>
	internal static unsafe double eno(CVariateDataProxy* o)
	{
		return ((VariateData)bjs((n*)((byte*)o + 4))).Data
			;
	}

	internal static unsafe void enp(CVariateDataProxy* o, double data)
	{
		((VariateData)bjs((n*)((byte*)o + 4))).Data = data;
	}

	/// <summary>
	/// Sets the name of the variate data set; enu sets its unit in the same way.
	/// </summary>
	internal static unsafe void ens(CVariateDatasProxy* o, ATL.l* variateDatasName)
	{
		((VariateDatas)bjs((n*)((byte*)o + 4)))
			.VariateDatasName = bgs(etr((ATL.ag*)variateDatasName), (uint)ets(
			(ATL.ag*)variateDatasName));
	}

	internal static unsafe void enu(CVariateDatasProxy* o, ATL.l* variateDatasUnit)
	{
		((VariateDatas)bjs((n*)((byte*)o + 4)))
			.VariateDatasUnit = bgs(etr((ATL.ag*)variateDatasUnit), (uint)ets(
			(ATL.ag*)variateDatasUnit));
	}

	/// <summary>
	/// Forwards to eoa with o viewed as oo*.
	/// </summary>
	internal static unsafe void enx(oh* o)
	{
		eoa((oo*)o);
	}

	/// <summary>
	/// Performs the same append as ejx for the array of CVariateDataProxy elements. A source inside
	/// the buffer is kept as an index across the eob call, and end advances by 8 bytes after the
	/// copy.
	/// </summary>
	internal static unsafe void eny(oi* o, ok* _Val)
	{
		uint num1;
		int num2;
		num1 = (uint)((int*)((byte*)o + 4))[0];
		num2 = ((num1 > (uint)_Val) && ((uint)((int*)o)[0] <= (uint)_Val)) ? 1 : 0;
		if ((byte)num2 != 0)
		{
			uint num3 = (uint)(((byte*)_Val - (byte*)*(int*)o) >> 3);
			// No free slot is left, so eob is called with 1 before the write.
			if (num1 == ((uint*)((byte*)o + 8))[0])
			{
				eob((oi*)o, 1u);
			}
			eof((om*)((byte*)o + 12), *(ok**)((byte*)o + 4), (ok*)(*(int*)o +
				(int)(num3 * 8u)));
			*(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
		}
		else
		{
			if (num1 == ((uint*)((byte*)o + 8))[0])
			{
				eob((oi*)o, 1u);
			}
			eom(*(ok**)((byte*)o + 4), (ok*)_Val);
			*(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
		}
	}

	/// <summary>
	/// Forwards to eoc with o viewed as op*.
	/// </summary>
	internal static unsafe void enz(ok* o)
	{
		eoc((op*)o);
	}

	/// <summary>
	/// Frees _Ptr; the other two arguments are ignored.
	/// </summary>
	internal static unsafe void eoe(om* o, ok* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Copy-constructs a CVariateDataProxy element as ekd does. The slot is filled through eoi only
	/// when the source has a control block that ceu accepts; otherwise it stays zeroed.
	/// </summary>
	internal static unsafe void eof(om* _Alval, ok* _Pdest, ok* _Src)
	{
		std.tr1._Ref_count_base* _Rep;
		CVariateDataProxy* _Ptr0;
		ok* _Ptr1;
		int _Cpy = 0;
		_Ptr1 = _Pdest;
		try
		{
			if (_Pdest == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Pdest = 0;
				*(int*)((byte*)_Pdest + 4) = 0;
				_Rep = ((std.tr1._Ref_count_base**)_Src)[1];
				_Ptr0 = ((CVariateDataProxy**)_Src)[0];
				if (_Rep == null)
				{
					_Cpy = 1;
				}
				else if (!ceu(_Rep))
				{
					_Cpy = 1;
				}
				else
				{
					eoi((op*)_Pdest, _Ptr0, _Rep);
					_Cpy = 1;
				}
			}
		}
		finally
		{
			// _Cpy is still 0 here only if an exception escaped before any path set it.
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, (void*)_Pdest);
			}
		}
	}

	/// <summary>
	/// Forwards to eoy with the member at offset 12 of o.
	/// </summary>
	internal static unsafe ok* eog(oi* o, ok* _First, ok* _Last, ok* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag _Unchecked_type;
		_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
		return eoy(_First, _Last, _Ptr, (om*)((byte*)o + 12), 0, _Unchecked_type);
	}

	/// <summary>
	/// Performs the same construction as eof without the allocator argument; eny uses it when the
	/// source lies outside the buffer.
	/// </summary>
	internal static unsafe void eom(ok* _Ptr, ok* _Val)
	{
		std.tr1._Ref_count_base* _Rep;
		CVariateDataProxy* _Ptr0;
		ok* _Ptr1;
		void* _Ptr2;
		_Ptr1 = _Ptr;
		_Ptr2 = (void*)_Ptr;
		int _Cpy = 0;
		try
		{
			if (_Ptr == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Ptr = 0;
				*(int*)((byte*)_Ptr + 4) = 0;
				_Rep = ((std.tr1._Ref_count_base**)_Val)[1];
				_Ptr0 = ((CVariateDataProxy**)_Val)[0];
				if (_Rep == null)
				{
					_Cpy = 1;
				}
				else if (!ceu(_Rep))
				{
					_Cpy = 1;
				}
				else
				{
					eoi((op*)_Ptr, _Ptr0, _Rep);
					_Cpy = 1;
				}
			}
		}
		finally
		{
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, _Ptr2);
			}
		}
	}

	/// <summary>
	/// Tears down the array as ekk does: eol handles the elements, the buffer is freed, and the
	/// three words are zeroed. Bit 0 of r decides whether o itself is freed.
	/// </summary>
	internal static unsafe void* eon(oi* o, uint r)
	{
		std._Nonscalar_ptr_iterator_tag _Unchecked_type;
		if (*(int*)o != 0)
		{
			euc((std._Container_base0*)o);
			_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
			eol(*(ok**)o, *(ok**)((byte*)o + 4), (om*)((byte*)o + 12), _Unchecked_type);
			delete((void*)((int*)o)[0]);
		}
		*(int*)o = 0;
		*(int*)((byte*)o + 4) = 0;
		*(int*)((byte*)o + 8) = 0;
		if ((r & 1u) != 0u)
		{
			delete((void*)o);
		}
		return o;
	}

	/// <summary>
	/// Frees the CVariateDataProxy array pointed to at offset 12 as ekp does, skipping all work
	/// when that pointer is null.
	/// </summary>
	internal static unsafe void eop(oq* o)
	{
		oi* ptr0;
		ptr0 = ((oi**)((byte*)o + 12))[0];
		if (ptr0 != null)
		{
			if (*(int*)ptr0 != 0)
			{
				euc((std._Container_base0*)ptr0);
				std._Nonscalar_ptr_iterator_tag _Unchecked_type;
				_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
				eol(*(ok**)ptr0, *(ok**)((byte*)ptr0 + 4), (om*)((byte*)ptr0 + 12), _Unchecked_type);
				delete((void*)((int*)ptr0)[0]);
			}
			*(int*)ptr0 = 0;
			*(int*)((byte*)ptr0 + 4) = 0;
			*(int*)((byte*)ptr0 + 8) = 0;
			delete((void*)ptr0);
		}
	}

	/// <summary>
	/// Moves an element as eky does: after the destination is zeroed, the swap leaves the source
	/// empty and the reference count unchanged.
	/// </summary>
	internal static unsafe void epa(om* _Alval, ok* _Pdest, ok* _Src)
	{
		std.tr1._Ref_count_base** _Storeptr;
		ok* _Ptr0;
		CVariateDataProxy* _Tmp;
		std.tr1._Ref_count_base* _Rep;
		ok* _Ptr1;
		_Ptr1 = _Pdest;
		int _Cpy = 0;
		try
		{
			if (_Pdest == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Pdest = 0;
				_Ptr0 = (ok*)((byte*)_Pdest + 4);
				*(int*)_Ptr0 = 0;
				if (_Pdest == _Src)
				{
					_Cpy = 1;
				}
				else
				{
					_Storeptr = (std.tr1._Ref_count_base**)_Ptr0;
					_Rep = *_Storeptr;
					*_Storeptr = ((std.tr1._Ref_count_base**)_Src)[1];
					((std.tr1._Ref_count_base**)_Src)[1] = _Rep;
					_Tmp = ((CVariateDataProxy**)_Pdest)[0];
					((CVariateDataProxy**)_Pdest)[0] = ((CVariateDataProxy**)_Src)[
						0];
					((CVariateDataProxy**)_Src)[0] = _Tmp;
					_Cpy = 1;
				}
			}
		}
		finally
		{
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, (void*)_Pdest);
			}
		}
	}

	/// <summary>
	/// Sets the text of one VariateLabel through the same bgs conversion.
	/// </summary>
	internal static unsafe void epd(CVariateLabelProxy* o, ATL.l* label)
	{
		((VariateLabel)bjs((n*)((byte*)o + 4))).Label = bgs(
			etr((ATL.ag*)label), (uint)ets((ATL.ag*)label));
	}

	/// <summary>
	/// Sets the name of the label set.
	/// </summary>
	internal static unsafe void epg(CVariateLabelsProxy* o, ATL.l* variateLabelsName)
	{
		((VariateLabels)bjs((n*)((byte*)o + 4)))
			.VariateLabelsName = bgs(etr((ATL.ag*)variateLabelsName), (uint
			)ets((ATL.ag*)variateLabelsName));
	}

	/// <summary>
	/// Forwards to epm with o viewed as oz*.
	/// </summary>
	internal static unsafe void epj(ot* o)
	{
		epm((oz*)o);
	}

	/// <summary>
	/// Appends to the array of CVariateLabelProxy elements as ejx does, with epn making room and
	/// either epr or epy building the copy.
	/// </summary>
	internal static unsafe void epk(ou* o, ow* _Val)
	{
		uint num1;
		int num2;
		num1 = (uint)((int*)((byte*)o + 4))[0];
		num2 = ((num1 > (uint)_Val) && ((uint)((int*)o)[0] <= (uint)_Val)) ? 1 : 0;
		if ((byte)num2 != 0)
		{
			// Computes the index of the source element; the shift by 3 divides the byte distance
			// by the 8-byte element size, so a 24-byte offset gives index 3.
			uint num3 = (uint)(((byte*)_Val - (byte*)*(int*)o) >> 3);
			if (num1 == ((uint*)((byte*)o + 8))[0])
			{
				epn((ou*)o, 1u);
			}
			epr((oy*)((byte*)o + 12), *(ow**)((byte*)o + 4), (ow*)(*(int*)o +
				(int)(num3 * 8u)));
			*(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
		}
		else
		{
			if (num1 == ((uint*)((byte*)o + 8))[0])
			{
				epn((ou*)o, 1u);
			}
			epy(*(ow**)((byte*)o + 4), (ow*)_Val);
			*(int*)((byte*)o + 4) = *(int*)((byte*)o + 4) + 8;
		}
	}

	/// <summary>
	/// Forwards to epo with o viewed as pa*.
	/// </summary>
	internal static unsafe void epl(ow* o)
	{
		epo((pa*)o);
	}

	/// <summary>
	/// Frees _Ptr and ignores the other two arguments.
	/// </summary>
	internal static unsafe void epq(oy* o, ow* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Copy-constructs a label element. The element is left zeroed unless ceu accepts the source's
	/// control block, in which case epu fills it.
	/// </summary>
	internal static unsafe void epr(oy* _Alval, ow* _Pdest, ow* _Src)
	{
		std.tr1._Ref_count_base* _Rep;
		CVariateLabelProxy* _Ptr0;
		ow* _Ptr1;
		int _Cpy = 0;
		_Ptr1 = _Pdest;
		try
		{
			if (_Pdest == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Pdest = 0;
				*(int*)((byte*)_Pdest + 4) = 0;
				_Rep = ((std.tr1._Ref_count_base**)_Src)[1];
				_Ptr0 = ((CVariateLabelProxy**)_Src)[0];
				if (_Rep == null)
				{
					_Cpy = 1;
				}
				else if (!ceu(_Rep))
				{
					_Cpy = 1;
				}
				else
				{
					epu((pa*)_Pdest, _Ptr0, _Rep);
					_Cpy = 1;
				}
			}
		}
		finally
		{
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, (void*)_Pdest);
			}
		}
	}

	/// <summary>
	/// Forwards to eqk with the member at offset 12 of o.
	/// </summary>
	internal static unsafe ow* eps(ou* o, ow* _First, ow* _Last, ow* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag _Unchecked_type;
		_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
		return eqk(_First, _Last, _Ptr, (oy*)((byte*)o + 12), 0, _Unchecked_type);
	}

	/// <summary>
	/// Performs the same construction as epr; epk uses it for a source outside the buffer.
	/// </summary>
	internal static unsafe void epy(ow* _Ptr, ow* _Val)
	{
		std.tr1._Ref_count_base* _Rep;
		CVariateLabelProxy* _Ptr0;
		ow* _Ptr1;
		void* _Ptr2;
		_Ptr1 = _Ptr;
		_Ptr2 = (void*)_Ptr;
		int _Cpy = 0;
		try
		{
			if (_Ptr == null)
			{
				_Cpy = 1;
			}
			else
			{
				*(int*)_Ptr = 0;
				*(int*)((byte*)_Ptr + 4) = 0;
				_Rep = ((std.tr1._Ref_count_base**)_Val)[1];
				_Ptr0 = ((CVariateLabelProxy**)_Val)[0];
				if (_Rep == null)
				{
					_Cpy = 1;
				}
				else if (!ceu(_Rep))
				{
					_Cpy = 1;
				}
				else
				{
					epu((pa*)_Ptr, _Ptr0, _Rep);
					_Cpy = 1;
				}
			}
		}
		finally
		{
			if (_Cpy == 0)
			{
				delete((void*)_Ptr1, _Ptr2);
			}
		}
	}

	/// <summary>
	/// Tears down the array as ekk does, with epx handling the elements before the buffer is freed;
	/// with r = 1, o itself is also freed.
	/// </summary>
	internal static unsafe void* epz(ou* o, uint r)
	{
		std._Nonscalar_ptr_iterator_tag _Unchecked_type;
		if (*(int*)o != 0)
		{
			euc((std._Container_base0*)o);
			_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
			epx(*(ow**)o, *(ow**)((byte*)o + 4), (oy*)((byte*)o + 12), _Unchecked_type);
			delete((void*)((int*)o)[0]);
		}
		*(int*)o = 0;
		*(int*)((byte*)o + 4) = 0;
		*(int*)((byte*)o + 8) = 0;
		if ((r & 1u) != 0u)
		{
			delete((void*)o);
		}
		return o;
	}

	/// <summary>
	/// Frees the label array whose pointer is at offset 12 of o, after clearing its elements and
	/// buffer; a null pointer means there is nothing to do.
	/// </summary>
	internal static unsafe void eqb(pb* o)
	{
		ou* ptr0;
		ptr0 = ((ou**)((byte*)o + 12))[0];
		if (ptr0 != null)
		{
			if (*(int*)ptr0 != 0)
			{
				euc((std._Container_base0*)ptr0);
				std._Nonscalar_ptr_iterator_tag _Unchecked_type;
				_Unchecked_type = default(std._Nonscalar_ptr_iterator_tag);
				epx(*(ow**)ptr0, *(ow**)((byte*)ptr0 + 4), (oy*)((byte*)ptr0 + 12), _Unchecked_type);
				delete((void*)((int*)ptr0)[0]);
			}
			*(int*)ptr0 = 0;
			*(int*)((byte*)ptr0 + 4) = 0;
			*(int*)((byte*)ptr0 + 8) = 0;
			delete((void*)ptr0);
		}
	}
}
