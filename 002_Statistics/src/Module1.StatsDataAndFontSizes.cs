/*
 * Static bridge functions that let native code work with managed objects. Most of them take a
 * native proxy, obtain its managed object by passing the address four bytes into the proxy to bjs
 * and casting the result, and then read or set a property, call a method, show a dialog, or add or
 * remove an event handler. Arguments are converted on the way in: zero-terminated byte strings are
 * measured and passed to bgs, and int buffers go through bka and bjz. The rest handles native
 * buffers of eight-byte elements for font-size pairs and stats data, covering push-back with
 * growth, copy and move construction, and teardown. The FontSizePair and StatsData methods mirror
 * each other step for step, so a change to one usually needs the same change in the other.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
	
	/// <summary>
	/// Copies the managed ProblemNums array into the native buffer at problemNums. The count is 0
	/// when the array is null, so a null array and an empty array both have cgw size the buffer to
	/// zero and skip the copy.
	/// </summary>
	internal unsafe static void SprFileInfoGetProblemNums(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* o, std.gj* problemNums)
	{
		int num;
		if ((((Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo)bjs((n*)((byte*)o + 4))).ProblemNums == null))
		{
			num = 0;
		}
		else
		{
			num = ((Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo)bjs((n*)((byte*)o + 4))).ProblemNums.Length;
		}
		// cgw is called with the count before any element is written, so the begin and end words
		// read below reflect the size cgw set.
		cgw(problemNums, ((uint)(num)));
		if ((num > 0))
		{
			Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo val;
			uint num2;
			val = ((Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo)bjs((n*)((byte*)o + 4)));
			int num3;
			// The first word of problemNums is the begin address and the second is the end
			// address. Their byte difference shifted right by 2 gives the element count, for
			// example begin 0x2000 and end 0x200C give 12 >> 2 = 3 ints.
			num3 = *((int*)problemNums);
			num2 = ((uint)((*((int*)((byte*)problemNums + 4))) - num3 >> 2));
			// bjz receives the begin address, the count taken from the buffer itself rather than
			// num, and the managed array.
			bjz(num3, ((int)(num2)), val.ProblemNums);
		}
	}
	
	/// <summary>
	/// Replaces the managed ProblemNums with an array built from the native buffer. The property is
	/// never set to null here, because an empty buffer yields a new zero-length array.
	/// </summary>
	internal unsafe static void SprFileInfoSetProblemNums(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprFileInfoProxy* o, std.gj* problemNums)
	{
		int[] array;
		int num;
		int num2;
		num2 = *((int*)problemNums);
		// Uses the same begin/end arithmetic as the getter, so the byte span is divided by 4.
		num = (*((int*)((byte*)problemNums + 4))) - num2 >> 2;
		if ((num == 0))
		{
			array = new int[0];
		}
		else
		{
			uint num3;
			num3 = ((uint)(num));
			// bka builds the managed array from the begin address and the element count.
			array = bka(num2, ((int)(num3)));
		}
		((Dorlania.CYTETEC.PrintCreator.SprUploader.SprFileInfo)bjs((n*)((byte*)o + 4))).ProblemNums = array;
	}
	
	/// <summary>
	/// Passes both proxies to ddu as CManagedObjectProxy and returns o, so the call can be chained
	/// like an assignment operator. The other Assign methods below have the same shape.
	/// </summary>
	internal unsafe static Dorlania.CYTETEC.Common.SprOperator.CSprFileProxy* SprFileAssign(Dorlania.CYTETEC.Common.SprOperator.CSprFileProxy* o, Dorlania.CYTETEC.Common.SprOperator.CSprFileProxy* r)
	{
		ddu(((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o)), ((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r)));
		return o;
	}
	
	/// <summary>
	/// Converts a zero-terminated byte string into a managed string and stores it as FileName. A
	/// null pointer sets FileName to null, while an empty string passes length 0 to bgs.
	/// </summary>
	internal unsafe static void SprFileSetFileName(Dorlania.CYTETEC.Common.SprOperator.CSprFileProxy* o, sbyte* fileName)
	{
		Dorlania.CYTETEC.Common.SprOperator.SprFile obj;
		string str;
		if ((fileName == null))
		{
			str = null;
		}
		else
		{
			sbyte* ptr;
			ptr = fileName;
			// The first byte is tested before the do-while because that loop always steps once
			// before checking. Without this test, an empty string would move ptr past its
			// terminator.
			if ((((int)(*fileName)) != 0))
			{
				do
				{
					++ptr;
				}
				while (((int)(*ptr)) != 0);
			}
			int num;
			// The length is the distance from the start to the terminator. For example, "abc"
			// leaves ptr three bytes on, so num is 3 and the zero byte is not counted.
			num = ((int)(ptr - fileName));
			str = bgs(fileName, ((uint)(num)));
		}
		obj = ((Dorlania.CYTETEC.Common.SprOperator.SprFile)bjs((n*)((byte*)o + 4)));
		obj.FileName = str;
	}
	
	/// <summary>
	/// Converts targetDirectoryPath the same way as SprFileSetFileName and returns what SaveSprFile
	/// returns for that path and requirePassword. The result goes back to native code as a one-byte
	/// bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SprFileSaveSprFile(Dorlania.CYTETEC.Common.SprOperator.CSprFileProxy* o, sbyte* targetDirectoryPath, [MarshalAs(UnmanagedType.U1)] bool requirePassword)
	{
		Dorlania.CYTETEC.Common.SprOperator.SprFile obj;
		string str;
		if ((targetDirectoryPath == null))
		{
			str = null;
		}
		else
		{
			sbyte* ptr;
			ptr = targetDirectoryPath;
			if ((((int)(*targetDirectoryPath)) != 0))
			{
				do
				{
					++ptr;
				}
				while (((int)(*ptr)) != 0);
			}
			int num;
			num = ((int)(ptr - targetDirectoryPath));
			str = bgs(targetDirectoryPath, ((uint)(num)));
		}
		obj = ((Dorlania.CYTETEC.Common.SprOperator.SprFile)bjs((n*)((byte*)o + 4)));
		return obj.SaveSprFile(str, requirePassword);
	}
	
	/// <summary>
	/// Returns the result of CheckNewData to native code as a one-byte bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SprFileCheckNewData(Dorlania.CYTETEC.Common.SprOperator.CSprFileProxy* o)
	{
		return ((Dorlania.CYTETEC.Common.SprOperator.SprFile)bjs((n*)((byte*)o + 4))).CheckNewData();
	}
	
	internal unsafe static Dorlania.CYTETEC.PrintCreator.Search.CRegisterToUserDatabaseProxy* RegisterToUserDatabaseAssign(Dorlania.CYTETEC.PrintCreator.Search.CRegisterToUserDatabaseProxy* o, Dorlania.CYTETEC.PrintCreator.Search.CRegisterToUserDatabaseProxy* r)
	{
		ddu(((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o)), ((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r)));
		return o;
	}
	
	/// <summary>
	/// Calls RegisterOldData on the managed object and returns nothing to the caller.
	/// </summary>
	internal unsafe static void RegisterToUserDatabaseRegisterOldData(Dorlania.CYTETEC.PrintCreator.Search.CRegisterToUserDatabaseProxy* o)
	{
		((Dorlania.CYTETEC.PrintCreator.Search.RegisterToUserDatabase)bjs((n*)((byte*)o + 4))).RegisterOldData();
	}
	
	internal unsafe static Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* SearchMainAssign(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* r)
	{
		ddu(((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o)), ((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r)));
		return o;
	}
	
	/// <summary>
	/// Shows the dialog owned by hwndOwner and maps the nullable result to a number. It returns 1
	/// only when ShowDialog returns true, and 2 when it returns false or null. Every Show*Dialog
	/// wrapper in this class uses this mapping.
	/// </summary>
	internal unsafe static uint SearchMainShowDialog(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, int viewID, HWND__* hwndOwner)
	{
		bool val;
		System.IntPtr val3;
		System.Nullable<bool> nullable2;
		val = true;
		Dorlania.CYTETEC.PrintCreator.Search.SearchMain obj;
		obj = ((Dorlania.CYTETEC.PrintCreator.Search.SearchMain)bjs((n*)((byte*)o + 4)));
		// The native handle is wrapped in an IntPtr without a check, so a null hwndOwner is passed
		// on as IntPtr.Zero.
		val3 = new System.IntPtr((void*)hwndOwner);
		nullable2 = obj.ShowDialog(viewID, val3);
		// HasValue is tested first because reading Value on an empty Nullable throws
		// InvalidOperationException.
		if ((nullable2.HasValue && (nullable2.Value == val)))
		{
			return 1;
		}
		return 2;
	}
	
	/// <summary>
	/// Reads the managed delegate from four bytes into the handler proxy, the same offset used for
	/// the target object, and subscribes it to CreateImage.
	/// </summary>
	internal unsafe static void SearchMainAddCreateImage(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandlerProxy* createImageEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs>)bjs((n*)((byte*)createImageEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Search.SearchMain)bjs((n*)((byte*)o + 4))).CreateImage += handler;
	}
	
	/// <summary>
	/// Reads the delegate from the handler proxy again and removes it from CreateImage. This
	/// mirrors SearchMainAddCreateImage, so the same handler proxy should be passed to both.
	/// </summary>
	internal unsafe static void SearchMainRemoveCreateImage(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandlerProxy* createImageEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs>)bjs((n*)((byte*)createImageEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Search.SearchMain)bjs((n*)((byte*)o + 4))).CreateImage -= handler;
	}
	
	/// <summary>
	/// Subscribes the delegate held by the handler proxy to CreateText, reading it at offset 4 as
	/// for CreateImage.
	/// </summary>
	internal unsafe static void SearchMainAddCreateText(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandlerProxy* createTextEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateTextEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateTextEventArgs>)bjs((n*)((byte*)createTextEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Search.SearchMain)bjs((n*)((byte*)o + 4))).CreateText += handler;
	}
	
	/// <summary>
	/// Removes the delegate held by the handler proxy from CreateText and pairs with
	/// SearchMainAddCreateText.
	/// </summary>
	internal unsafe static void SearchMainRemoveCreateText(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandlerProxy* createTextEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateTextEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Search.CreateTextEventArgs>)bjs((n*)((byte*)createTextEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Search.SearchMain)bjs((n*)((byte*)o + 4))).CreateText -= handler;
	}
	
	/// <summary>
	/// Uses the same 1-or-2 result mapping as SearchMainShowDialog, applied to
	/// ShowUDBManagerToolDialog with the same viewID and owner handle.
	/// </summary>
	internal unsafe static uint SearchMainShowUDBManagerToolDialog(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, int viewID, HWND__* hwndOwner)
	{
		bool val;
		System.IntPtr val3;
		System.Nullable<bool> nullable2;
		val = true;
		Dorlania.CYTETEC.PrintCreator.Search.SearchMain obj;
		obj = ((Dorlania.CYTETEC.PrintCreator.Search.SearchMain)bjs((n*)((byte*)o + 4)));
		val3 = new System.IntPtr((void*)hwndOwner);
		nullable2 = obj.ShowUDBManagerToolDialog(viewID, val3);
		if ((nullable2.HasValue && (nullable2.Value == val)))
		{
			return 1;
		}
		return 2;
	}
	
	/// <summary>
	/// Uses the same 1-or-2 result mapping, applied to ShowSimilarProblemSearchDialog.
	/// </summary>
	internal unsafe static uint SearchMainShowSimilarProblemSearchDialog(Dorlania.CYTETEC.PrintCreator.Search.CSearchMainProxy* o, int viewID, HWND__* hwndOwner)
	{
		bool val;
		System.IntPtr val3;
		System.Nullable<bool> nullable2;
		val = true;
		Dorlania.CYTETEC.PrintCreator.Search.SearchMain obj;
		obj = ((Dorlania.CYTETEC.PrintCreator.Search.SearchMain)bjs((n*)((byte*)o + 4)));
		val3 = new System.IntPtr((void*)hwndOwner);
		nullable2 = obj.ShowSimilarProblemSearchDialog(viewID, val3);
		if ((nullable2.HasValue && (nullable2.Value == val)))
		{
			return 1;
		}
		return 2;
	}
	
	/// <summary>
	/// Frees the block whose address is stored in the first word of o. No per-node cleanup happens
	/// here.
	/// </summary>
	internal unsafe static void ProblemInfoListFreeHead(std.li* o)
	{
		delete(((void*)(*((int*)o))));
	}
	
	/// <summary>
	/// Frees a single node with delete; the third argument is ignored.
	/// </summary>
	internal unsafe static void ProblemInfoListDeallocateNode(std.lk* o, std.lj._Node* _Ptr, uint __unnamed001)
	{
		delete(((void*)(_Ptr)));
	}
	
	/// <summary>
	/// Copy-constructs a CProblemInfoProxy at _Pdest from _Src through drf, and does nothing when
	/// _Pdest is null. If drf throws, local is still false, so the finally applies the two-argument
	/// delete to _Pdest before the exception continues.
	/// </summary>
	internal unsafe static void ProblemInfoConstruct(std.lg* _Alval, Dorlania.CYTETEC.PrintCreator.Search.CProblemInfoProxy* _Pdest, Dorlania.CYTETEC.PrintCreator.Search.CProblemInfoProxy* _Src)
	{
		Dorlania.CYTETEC.PrintCreator.Search.CProblemInfoProxy* ptr;
		void* ptr2;
		ptr2 = ((void*)(_Pdest));
		ptr = _Pdest;
		bool local;
		local = false;
		try
		{
			if ((_Pdest == null))
			{
				local = true;
				return;
			}
			drf(_Pdest, _Src);
			local = true;
		}
		finally
		{
			if (!(local))
			{
				delete(((void*)(ptr)), ptr2);
			}
		}
	}
	
	internal unsafe static Dorlania.CYTETEC.PrintCreator.SprUploader.CSprHistoryMainProxy* SprHistoryMainAssign(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprHistoryMainProxy* o, Dorlania.CYTETEC.PrintCreator.SprUploader.CSprHistoryMainProxy* r)
	{
		ddu(((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o)), ((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r)));
		return o;
	}
	
	/// <summary>
	/// Shows the history dialog owned by hwndOwner. It returns 1 only for a true result and 2 for
	/// false or null.
	/// </summary>
	internal unsafe static uint SprHistoryMainShowDialog(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprHistoryMainProxy* o, HWND__* hwndOwner)
	{
		bool val;
		System.IntPtr val3;
		System.Nullable<bool> nullable2;
		val = true;
		Dorlania.CYTETEC.PrintCreator.SprUploader.SprHistoryMain obj;
		obj = ((Dorlania.CYTETEC.PrintCreator.SprUploader.SprHistoryMain)bjs((n*)((byte*)o + 4)));
		val3 = new System.IntPtr((void*)hwndOwner);
		nullable2 = obj.ShowDialog(val3);
		if ((nullable2.HasValue && (nullable2.Value == val)))
		{
			return 1;
		}
		return 2;
	}
	
	internal unsafe static Dorlania.CYTETEC.PrintCreator.SprUploader.CSprUploadMainProxy* SprUploadMainAssign(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprUploadMainProxy* o, Dorlania.CYTETEC.PrintCreator.SprUploader.CSprUploadMainProxy* r)
	{
		ddu(((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o)), ((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r)));
		return o;
	}
	
	/// <summary>
	/// Shows the upload dialog with the same 1-or-2 mapping as the other dialog wrappers.
	/// </summary>
	internal unsafe static uint SprUploadMainShowDialog(Dorlania.CYTETEC.PrintCreator.SprUploader.CSprUploadMainProxy* o, HWND__* hwndOwner)
	{
		bool val;
		System.IntPtr val3;
		System.Nullable<bool> nullable2;
		val = true;
		Dorlania.CYTETEC.PrintCreator.SprUploader.SprUploadMain obj;
		obj = ((Dorlania.CYTETEC.PrintCreator.SprUploader.SprUploadMain)bjs((n*)((byte*)o + 4)));
		val3 = new System.IntPtr((void*)hwndOwner);
		nullable2 = obj.ShowDialog(val3);
		if ((nullable2.HasValue && (nullable2.Value == val)))
		{
			return 1;
		}
		return 2;
	}
	
	/// <summary>
	/// Forwards the holder to efc, cast to the type that efc takes.
	/// </summary>
	internal unsafe static void FontSizePairListPtrRelease(std.tr1.lo* o)
	{
		efc(((std.tr1.lp*)(o)));
	}
	
	/// <summary>
	/// Builds a managed string with bgs from the pointer that etr returns and the length that ets
	/// returns for cmdName, then stores it as CmdName. The length comes from ets, not from a scan
	/// for a terminator as in SprFileSetFileName.
	/// </summary>
	internal unsafe static void StatisticsCommonObjectDataSetCmdName(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsCommonObjectDataProxy* o, ATL.l* cmdName)
	{
		string str;
		str = bgs(etr(((ATL.ag*)(cmdName))), ((uint)(ets(((ATL.ag*)(cmdName))))));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsCommonObjectData)bjs((n*)((byte*)o + 4))).CmdName = str;
	}
	
	/// <summary>
	/// Reads IsNew from the managed settings object; this getter and the setter below both pass the
	/// flag across as a one-byte bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StatisticsGlobalSettingsGetIsNew(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsGlobalSettingsProxy* o)
	{
		return ((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsGlobalSettings)bjs((n*)((byte*)o + 4))).IsNew;
	}
	
	internal unsafe static void StatisticsGlobalSettingsSetIsNew(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsGlobalSettingsProxy* o, [MarshalAs(UnmanagedType.U1)] bool isNew)
	{
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsGlobalSettings)bjs((n*)((byte*)o + 4))).IsNew = isNew;
	}
	
	internal unsafe static void FontSizePairHolderRelease(std.tr1.lr* o)
	{
		efv(((std.tr1.lx*)(o)));
	}
	
	/// <summary>
	/// Appends a copy of *_Val to a buffer of eight-byte elements. In that buffer, the first word
	/// is the start, the second is the end and the third is the limit. When the end equals the
	/// limit, efw(o, 1) runs before the slot at the end is written. The end then moves on by 8
	/// bytes.
	/// </summary>
	internal unsafe static void FontSizePairVectorPushBack(std.ls* o, std.tr1.lu* _Val)
	{
		uint r;
		r = ((uint)(*((int*)((byte*)o + 4))));
		int num2;
		// This test is true when _Val lies inside the range from start to end, meaning the value
		// being appended is already an element of this same buffer.
		if ((((uint)(_Val)) < r) && (((uint)(*((int*)o))) <= ((uint)(_Val))))
		{
			num2 = 1;
		}
		else
		{
			num2 = 0;
		}
		if ((num2 != 0))
		{
			uint num;
			// The element index is saved before efw can move the buffer, and the source is rebuilt
			// afterwards as start + index * 8. For example, start 0x1000 and _Val 0x1010 give
			// index 2, so after growth the source is the new start plus 16.
			num = ((uint)((((int)(_Val)) - (*((int*)o))) >> 3));
			if ((((int)(r)) == (*((int*)((byte*)o + 8)))))
			{
				efw(o, 1);
			}
			// The allocator argument is the address twelve bytes into o, and the destination is
			// the current end word.
			FontSizePairConstruct(((std.lw*)((byte*)o + 12)), ((std.tr1.lu*)(*((int*)((byte*)o + 4)))), ((std.tr1.lu*)(((int)(num * 8)) + (*((int*)o)))));
			*((int*)((byte*)o + 4)) += 8;
		}
		else
		{
			if ((((int)(r)) == (*((int*)((byte*)o + 8)))))
			{
				efw(o, 1);
			}
			// A value from outside the buffer is used directly, because growing the buffer does
			// not move it.
			FontSizePairCopyConstruct(((std.tr1.lu*)(*((int*)((byte*)o + 4)))), _Val);
			*((int*)((byte*)o + 4)) += 8;
		}
	}
	
	/// <summary>
	/// Forwards the element to efx, cast to the type that efx takes.
	/// </summary>
	internal unsafe static void FontSizePairPtrRelease(std.tr1.lu* o)
	{
		efx(((std.tr1.ly*)(o)));
	}
	
	/// <summary>
	/// Frees the block at _Ptr; the size argument is ignored.
	/// </summary>
	internal unsafe static void FontSizePairDeallocate(std.lw* o, std.tr1.lu* _Ptr, uint __unnamed001)
	{
		delete(((void*)(_Ptr)));
	}
	
	/// <summary>
	/// Builds the eight-byte element at _Pdest from _Src, where word 0 is the CFontSizePairProxy
	/// pointer and word 4 is the _Ref_count_base pointer. The destination is zeroed first, so it
	/// stays empty when _Src has no count block or when ceu returns false. Only otherwise does egd
	/// fill it with both pointers.
	/// </summary>
	internal unsafe static void FontSizePairConstruct(std.lw* _Alval, std.tr1.lu* _Pdest, std.tr1.lu* _Src)
	{
		std.tr1.lu* ptr;
		ptr = _Pdest;
		bool local;
		local = false;
		try
		{
			if ((_Pdest == null))
			{
				local = true;
				return;
			}
			*((int*)_Pdest) = 0;
			*((int*)((byte*)_Pdest + 4)) = 0;
			std.tr1._Ref_count_base* ptr2;
			ptr2 = ((std.tr1._Ref_count_base*)(*((int*)((byte*)_Src + 4))));
			Dorlania.CYTETEC.PrintCreator.Statistics.CFontSizePairProxy* ptr3;
			ptr3 = ((Dorlania.CYTETEC.PrintCreator.Statistics.CFontSizePairProxy*)(*((int*)_Src)));
			if ((ptr2 == null))
			{
				local = true;
				return;
			}
			// When ceu returns false for the count block, the new element is left as two zero
			// words instead of sharing the source object.
			if (!ceu(ptr2))
			{
				local = true;
				return;
			}
			egd(((std.tr1.ly*)(_Pdest)), ptr3, ptr2);
			local = true;
		}
		finally
		{
			// local is false here only if something threw after the null check. In that case the
			// two-argument delete is applied to the destination address.
			if (!(local))
			{
				delete(((void*)(ptr)), ((void*)(_Pdest)));
			}
		}
	}
	
	/// <summary>
	/// Passes the range from _First to _Last, the destination _Ptr and the allocator at offset 12
	/// of o to egt, together with a default _Nonscalar_ptr_iterator_tag, and returns what egt
	/// returns.
	/// </summary>
	internal unsafe static std.tr1.lu* FontSizePairUninitializedCopy(std.ls* o, std.tr1.lu* _First, std.tr1.lu* _Last, std.tr1.lu* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag val, num;
		val = default(std._Nonscalar_ptr_iterator_tag);
		num = val;
		return egt(_First, _Last, _Ptr, ((std.lw*)((byte*)o + 12)), 0, num);
	}
	
	/// <summary>
	/// Follows the same steps as FontSizePairConstruct but takes no allocator.
	/// FontSizePairVectorPushBack uses it when the appended value lies outside the buffer.
	/// </summary>
	internal unsafe static void FontSizePairCopyConstruct(std.tr1.lu* _Ptr, std.tr1.lu* _Val)
	{
		std.tr1.lu* ptr;
		void* ptr2;
		ptr2 = ((void*)(_Ptr));
		ptr = _Ptr;
		bool local;
		local = false;
		try
		{
			if ((_Ptr == null))
			{
				local = true;
				return;
			}
			*((int*)_Ptr) = 0;
			*((int*)((byte*)_Ptr + 4)) = 0;
			std.tr1._Ref_count_base* ptr3;
			ptr3 = ((std.tr1._Ref_count_base*)(*((int*)((byte*)_Val + 4))));
			Dorlania.CYTETEC.PrintCreator.Statistics.CFontSizePairProxy* ptr4;
			ptr4 = ((Dorlania.CYTETEC.PrintCreator.Statistics.CFontSizePairProxy*)(*((int*)_Val)));
			if ((ptr3 == null))
			{
				local = true;
				return;
			}
			if (!ceu(ptr3))
			{
				local = true;
				return;
			}
			egd(((std.tr1.ly*)(_Ptr)), ptr4, ptr3);
			local = true;
		}
		finally
		{
			if (!(local))
			{
				delete(((void*)(ptr)), ptr2);
			}
		}
	}
	
	/// <summary>
	/// Tears down the buffer when its start word is nonzero: euc runs, egg receives the start, the
	/// end and the allocator at offset 12, and the block at start is deleted. All three pointer
	/// words are then zeroed, so a second call finds start 0 and frees nothing.
	/// </summary>
	internal unsafe static void* FontSizePairVectorDelete(std.ls* o, uint r)
	{
		if (((*((int*)o)) != 0))
		{
			euc(((std._Container_base0*)(o)));
			std._Nonscalar_ptr_iterator_tag val, num;
			val = default(std._Nonscalar_ptr_iterator_tag);
			num = val;
			egg(*((int*)o), *((int*)((byte*)o + 4)), ((std.lw*)((byte*)o + 12)), num);
			delete(((void*)(*((int*)o))));
		}
		*((int*)o) = 0;
		*((int*)((byte*)o + 4)) = 0;
		*((int*)((byte*)o + 8)) = 0;
		// Bit 0 of r decides whether the container itself is freed. With r = 1, o is deleted as
		// well; with r = 0, it is only emptied. o is returned in either case.
		if ((((r &1)) != 0))
		{
			delete(((void*)(o)));
		}
		return ((void*)(o));
	}
	
	/// <summary>
	/// Reads the container pointer from offset 12 of o and does nothing if it is null. Otherwise
	/// the container gets the same teardown as in FontSizePairVectorDelete and is then always
	/// deleted.
	/// </summary>
	internal unsafe static void FontSizePairVectorDeleterDestroy(std.tr1.lz* o)
	{
		std.ls* ptr;
		ptr = ((std.ls*)(*((int*)((byte*)o + 12))));
		if ((ptr != null))
		{
			if (((*((int*)ptr)) != 0))
			{
				euc(((std._Container_base0*)(ptr)));
				std._Nonscalar_ptr_iterator_tag val, num;
				val = default(std._Nonscalar_ptr_iterator_tag);
				num = val;
				egg(*((int*)ptr), *((int*)((byte*)ptr + 4)), ((std.lw*)((byte*)ptr + 12)), num);
				delete(((void*)(*((int*)ptr))));
			}
			*((int*)ptr) = 0;
			*((int*)((byte*)ptr + 4)) = 0;
			*((int*)((byte*)ptr + 8)) = 0;
			delete(((void*)(ptr)));
		}
	}
	
	/// <summary>
	/// Moves the element at _Src into _Pdest by zeroing the destination and swapping its two words
	/// with those of the source. The source ends up holding zeros, and ceu is never called. For
	/// example, _Src {P, C} and a zeroed _Pdest become _Pdest {P, C} and _Src {0, 0}.
	/// </summary>
	internal unsafe static void FontSizePairMoveConstruct(std.lw* _Alval, std.tr1.lu* _Pdest, std.tr1.lu* _Src)
	{
		std.tr1.lu* ptr;
		ptr = _Pdest;
		bool local;
		local = false;
		try
		{
			if ((_Pdest == null))
			{
				local = true;
				return;
			}
			*((int*)_Pdest) = 0;
			std.tr1.lu* ptr2;
			ptr2 = ((std.tr1.lu*)((byte*)_Pdest + 4));
			*((int*)ptr2) = 0;
			// A move onto itself returns right after the zeroing, which leaves that element empty.
			if ((_Pdest == _Src))
			{
				local = true;
				return;
			}
			std.tr1._Ref_count_base* ptr3;
			// The count-block word is swapped first, then the object-pointer word; each swap puts
			// the destination's zero into the source.
			ptr3 = ((std.tr1._Ref_count_base*)(*((int*)ptr2)));
			*((int*)(ptr2)) = *((int*)((byte*)_Src + 4));
			*((int*)((byte*)_Src + 4)) = ((int)(ptr3));
			Dorlania.CYTETEC.PrintCreator.Statistics.CFontSizePairProxy* ptr4;
			ptr4 = ((Dorlania.CYTETEC.PrintCreator.Statistics.CFontSizePairProxy*)(*((int*)_Pdest)));
			*((int*)(_Pdest)) = *((int*)_Src);
			*((int*)_Src) = ((int)(ptr4));
			local = true;
		}
		finally
		{
			if (!(local))
			{
				delete(((void*)(ptr)), ((void*)(_Pdest)));
			}
		}
	}
	
	/// <summary>
	/// Subscribes the delegate from the handler proxy to CalcValue on the statistics base object.
	/// </summary>
	internal unsafe static void StatisticsMainBaseAddCalcValue(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainBaseProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CCalcValueEventHandlerProxy* calcValueEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValueEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValueEventArgs>)bjs((n*)((byte*)calcValueEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMainBase)bjs((n*)((byte*)o + 4))).CalcValue += handler;
	}
	
	/// <summary>
	/// Removes the delegate from the handler proxy from CalcValue and pairs with
	/// StatisticsMainBaseAddCalcValue.
	/// </summary>
	internal unsafe static void StatisticsMainBaseRemoveCalcValue(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainBaseProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CCalcValueEventHandlerProxy* calcValueEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValueEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValueEventArgs>)bjs((n*)((byte*)calcValueEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMainBase)bjs((n*)((byte*)o + 4))).CalcValue -= handler;
	}
	
	/// <summary>
	/// Subscribes the delegate from the handler proxy to CalcValue2Cols.
	/// </summary>
	internal unsafe static void StatisticsMainBaseAddCalcValue2Cols(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainBaseProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CCalcValue2ColsEventHandlerProxy* calcValue2ColsEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValue2ColsEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValue2ColsEventArgs>)bjs((n*)((byte*)calcValue2ColsEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMainBase)bjs((n*)((byte*)o + 4))).CalcValue2Cols += handler;
	}
	
	/// <summary>
	/// Removes the delegate from the handler proxy from CalcValue2Cols.
	/// </summary>
	internal unsafe static void StatisticsMainBaseRemoveCalcValue2Cols(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainBaseProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CCalcValue2ColsEventHandlerProxy* calcValue2ColsEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValue2ColsEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.CalcValue2ColsEventArgs>)bjs((n*)((byte*)calcValue2ColsEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMainBase)bjs((n*)((byte*)o + 4))).CalcValue2Cols -= handler;
	}
	
	/// <summary>
	/// Subscribes the delegate from the handler proxy to LoadExistingData.
	/// </summary>
	internal unsafe static void StatisticsMainBaseAddLoadExistingData(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainBaseProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CLoadExistingDataEventHandlerProxy* loadExistingDataEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.LoadExistingDataEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.LoadExistingDataEventArgs>)bjs((n*)((byte*)loadExistingDataEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMainBase)bjs((n*)((byte*)o + 4))).LoadExistingData += handler;
	}
	
	/// <summary>
	/// Removes the delegate from the handler proxy from LoadExistingData.
	/// </summary>
	internal unsafe static void StatisticsMainBaseRemoveLoadExistingData(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainBaseProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CLoadExistingDataEventHandlerProxy* loadExistingDataEventHandler)
	{
		System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.LoadExistingDataEventArgs> handler;
		handler = ((System.EventHandler<Dorlania.CYTETEC.PrintCreator.Statistics.LoadExistingDataEventArgs>)bjs((n*)((byte*)loadExistingDataEventHandler + 4)));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMainBase)bjs((n*)((byte*)o + 4))).LoadExistingData -= handler;
	}
	
	/// <summary>
	/// Forwards the holder to ehi, cast to the type that ehi takes.
	/// </summary>
	internal unsafe static void StatisticsHolderRelease(std.tr1.mb* o)
	{
		ehi(((std.tr1.mc*)(o)));
	}
	
	internal unsafe static Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainProxy* StatisticsMainAssign(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainProxy* o, Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainProxy* r)
	{
		ddu(((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(o)), ((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)(r)));
		return o;
	}
	
	/// <summary>
	/// Shows the statistics main dialog and returns 1 for a true result, or 2 for false or null.
	/// </summary>
	internal unsafe static uint StatisticsMainShowMainDialog(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainProxy* o, HWND__* hwndOwner)
	{
		bool val;
		System.IntPtr val3;
		System.Nullable<bool> nullable2;
		val = true;
		Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMain obj;
		obj = ((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMain)bjs((n*)((byte*)o + 4)));
		val3 = new System.IntPtr((void*)hwndOwner);
		nullable2 = obj.ShowMainDialog(val3);
		if ((nullable2.HasValue && (nullable2.Value == val)))
		{
			return 1;
		}
		return 2;
	}
	
	/// <summary>
	/// Returns the managed Type property unchanged.
	/// </summary>
	internal unsafe static int StatisticsMainGetType(Dorlania.CYTETEC.PrintCreator.Statistics.CStatisticsMainProxy* o)
	{
		return ((Dorlania.CYTETEC.PrintCreator.Statistics.StatisticsMain)bjs((n*)((byte*)o + 4))).Type;
	}
	
	internal unsafe static void StatsDataListPtrRelease(std.tr1.me* o)
	{
		eif(((std.tr1.ml*)(o)));
	}
	
	/// <summary>
	/// Uses the same push-back steps as FontSizePairVectorPushBack, for stats data elements. eig is
	/// the growth call, and StatsDataConstruct or StatsDataCopyConstruct builds the new slot.
	/// </summary>
	internal unsafe static void StatsDataVectorPushBack(std.mg* o, std.tr1.mi* _Val)
	{
		uint r;
		r = ((uint)(*((int*)((byte*)o + 4))));
		int num2;
		// This test is true when _Val points into this buffer's own elements, so its position must
		// be rebased after growth.
		if ((((uint)(_Val)) < r) && (((uint)(*((int*)o))) <= ((uint)(_Val))))
		{
			num2 = 1;
		}
		else
		{
			num2 = 0;
		}
		if ((num2 != 0))
		{
			uint num;
			// The index is kept across eig, for example _Val at start + 24 gives index 3 and is
			// read back as new start + 24.
			num = ((uint)((((int)(_Val)) - (*((int*)o))) >> 3));
			if ((((int)(r)) == (*((int*)((byte*)o + 8)))))
			{
				eig(o, 1);
			}
			StatsDataConstruct(((std.mk*)((byte*)o + 12)), ((std.tr1.mi*)(*((int*)((byte*)o + 4)))), ((std.tr1.mi*)(((int)(num * 8)) + (*((int*)o)))));
			*((int*)((byte*)o + 4)) += 8;
		}
		else
		{
			if ((((int)(r)) == (*((int*)((byte*)o + 8)))))
			{
				eig(o, 1);
			}
			StatsDataCopyConstruct(((std.tr1.mi*)(*((int*)((byte*)o + 4)))), _Val);
			*((int*)((byte*)o + 4)) += 8;
		}
	}
	
	internal unsafe static void StatsDataPtrRelease(std.tr1.mi* o)
	{
		eih(((std.tr1.mm*)(o)));
	}
	
	internal unsafe static void StatsDataHolderRelease(std.tr1.mf* o)
	{
		eii(((std.tr1.mn*)(o)));
	}
	
	internal unsafe static void StatsDataDeallocate(std.mk* o, std.tr1.mi* _Ptr, uint __unnamed001)
	{
		delete(((void*)(_Ptr)));
	}
	
	/// <summary>
	/// Performs the same construction as FontSizePairConstruct, with a CStatsDataProxy pointer in
	/// word 0. eio fills the destination only when a count block exists and ceu returns true.
	/// </summary>
	internal unsafe static void StatsDataConstruct(std.mk* _Alval, std.tr1.mi* _Pdest, std.tr1.mi* _Src)
	{
		std.tr1.mi* ptr;
		ptr = _Pdest;
		bool local;
		local = false;
		try
		{
			if ((_Pdest == null))
			{
				local = true;
				return;
			}
			*((int*)_Pdest) = 0;
			*((int*)((byte*)_Pdest + 4)) = 0;
			std.tr1._Ref_count_base* ptr2;
			ptr2 = ((std.tr1._Ref_count_base*)(*((int*)((byte*)_Src + 4))));
			Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy* ptr3;
			ptr3 = ((Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy*)(*((int*)_Src)));
			if ((ptr2 == null))
			{
				local = true;
				return;
			}
			if (!ceu(ptr2))
			{
				local = true;
				return;
			}
			eio(((std.tr1.mm*)(_Pdest)), ptr3, ptr2);
			local = true;
		}
		finally
		{
			if (!(local))
			{
				delete(((void*)(ptr)), ((void*)(_Pdest)));
			}
		}
	}
	
	/// <summary>
	/// Passes the range, the destination and the allocator at offset 12 of o to ejk and returns its
	/// result, as FontSizePairUninitializedCopy does with egt.
	/// </summary>
	internal unsafe static std.tr1.mi* StatsDataUninitializedCopy(std.mg* o, std.tr1.mi* _First, std.tr1.mi* _Last, std.tr1.mi* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag val, num;
		val = default(std._Nonscalar_ptr_iterator_tag);
		num = val;
		return ejk(_First, _Last, _Ptr, ((std.mk*)((byte*)o + 12)), 0, num);
	}
	
	/// <summary>
	/// Copy-constructs a stats data element without an allocator; StatsDataVectorPushBack uses it
	/// when the appended value lies outside the buffer.
	/// </summary>
	internal unsafe static void StatsDataCopyConstruct(std.tr1.mi* _Ptr, std.tr1.mi* _Val)
	{
		std.tr1.mi* ptr;
		void* ptr2;
		ptr2 = ((void*)(_Ptr));
		ptr = _Ptr;
		bool local;
		local = false;
		try
		{
			if ((_Ptr == null))
			{
				local = true;
				return;
			}
			*((int*)_Ptr) = 0;
			*((int*)((byte*)_Ptr + 4)) = 0;
			std.tr1._Ref_count_base* ptr3;
			ptr3 = ((std.tr1._Ref_count_base*)(*((int*)((byte*)_Val + 4))));
			Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy* ptr4;
			ptr4 = ((Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy*)(*((int*)_Val)));
			if ((ptr3 == null))
			{
				local = true;
				return;
			}
			if (!ceu(ptr3))
			{
				local = true;
				return;
			}
			eio(((std.tr1.mm*)(_Ptr)), ptr4, ptr3);
			local = true;
		}
		finally
		{
			if (!(local))
			{
				delete(((void*)(ptr)), ptr2);
			}
		}
	}
	
	/// <summary>
	/// Performs the same teardown as FontSizePairVectorDelete, using eis for the element range. Bit
	/// 0 of r decides whether o itself is deleted.
	/// </summary>
	internal unsafe static void* StatsDataVectorDelete(std.mg* o, uint r)
	{
		if (((*((int*)o)) != 0))
		{
			euc(((std._Container_base0*)(o)));
			std._Nonscalar_ptr_iterator_tag val, num;
			val = default(std._Nonscalar_ptr_iterator_tag);
			num = val;
			eis(*((int*)o), *((int*)((byte*)o + 4)), ((std.mk*)((byte*)o + 12)), num);
			delete(((void*)(*((int*)o))));
		}
		*((int*)o) = 0;
		*((int*)((byte*)o + 4)) = 0;
		*((int*)((byte*)o + 8)) = 0;
		if ((((r &1)) != 0))
		{
			delete(((void*)(o)));
		}
		return ((void*)(o));
	}
	
	/// <summary>
	/// Reads the container pointer at offset 12. If it is not null, the buffer is emptied as in
	/// StatsDataVectorDelete and the container is deleted.
	/// </summary>
	internal unsafe static void StatsDataVectorDeleterDestroy(std.tr1.mo* o)
	{
		std.mg* ptr;
		ptr = ((std.mg*)(*((int*)((byte*)o + 12))));
		if ((ptr != null))
		{
			if (((*((int*)ptr)) != 0))
			{
				euc(((std._Container_base0*)(ptr)));
				std._Nonscalar_ptr_iterator_tag val, num;
				val = default(std._Nonscalar_ptr_iterator_tag);
				num = val;
				eis(*((int*)ptr), *((int*)((byte*)ptr + 4)), ((std.mk*)((byte*)ptr + 12)), num);
				delete(((void*)(*((int*)ptr))));
			}
			*((int*)ptr) = 0;
			*((int*)((byte*)ptr + 4)) = 0;
			*((int*)((byte*)ptr + 8)) = 0;
			delete(((void*)(ptr)));
		}
	}
	
	/// <summary>
	/// Moves a stats data element by swapping words with a zeroed destination, so the source is
	/// left as {0, 0}. A move onto itself leaves the element empty.
	/// </summary>
	internal unsafe static void StatsDataMoveConstruct(std.mk* _Alval, std.tr1.mi* _Pdest, std.tr1.mi* _Src)
	{
		std.tr1.mi* ptr;
		ptr = _Pdest;
		bool local;
		local = false;
		try
		{
			if ((_Pdest == null))
			{
				local = true;
				return;
			}
			*((int*)_Pdest) = 0;
			std.tr1.mi* ptr2;
			ptr2 = ((std.tr1.mi*)((byte*)_Pdest + 4));
			*((int*)ptr2) = 0;
			if ((_Pdest == _Src))
			{
				local = true;
				return;
			}
			std.tr1._Ref_count_base* ptr3;
			ptr3 = ((std.tr1._Ref_count_base*)(*((int*)ptr2)));
			*((int*)(ptr2)) = *((int*)((byte*)_Src + 4));
			*((int*)((byte*)_Src + 4)) = ((int)(ptr3));
			Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy* ptr4;
			ptr4 = ((Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy*)(*((int*)_Pdest)));
			*((int*)(_Pdest)) = *((int*)_Src);
			*((int*)_Src) = ((int)(ptr4));
			local = true;
		}
		finally
		{
			if (!(local))
			{
				delete(((void*)(ptr)), ((void*)(_Pdest)));
			}
		}
	}
	
	/// <summary>
	/// Builds the string from the pointer from etr and the length from ets for statsDataName, as
	/// for CmdName, and stores it as StatsDataName.
	/// </summary>
	internal unsafe static void StatsDataSetStatsDataName(Dorlania.CYTETEC.PrintCreator.Statistics.CStatsDataProxy* o, ATL.l* statsDataName)
	{
		string str;
		str = bgs(etr(((ATL.ag*)(statsDataName))), ((uint)(ets(((ATL.ag*)(statsDataName))))));
		((Dorlania.CYTETEC.PrintCreator.Statistics.StatsData)bjs((n*)((byte*)o + 4))).StatsDataName = str;
	}
	
	/// <summary>
	/// Forwards the list to ejy, cast to the type that ejy takes.
	/// </summary>
	internal unsafe static void StatsDataListRelease(std.tr1.mr* o)
	{
		ejy(((std.tr1.mx*)(o)));
	}
	
	/// <summary>
	/// Forwards the group to ejz, cast to the type that ejz takes.
	/// </summary>
	internal unsafe static void StatsDataGroupRelease(std.tr1.ms* o)
	{
		ejz(((std.tr1.my*)(o)));
	}
}
