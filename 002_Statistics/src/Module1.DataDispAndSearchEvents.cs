/*
 * Native code reaches managed objects through these helpers, which work on 32-bit object layouts
 * by hand at fixed offsets. The proxies for the image event args, the text event args and DataDisp
 * all keep, at offset 4, the value that bjs turns into the managed object; every getter and setter
 * below casts that result and forwards to one property. The handler types keep a managed-object
 * proxy at offset 8 and a second field at offset 16, and their Assign methods copy both. The
 * vector helpers read a begin pointer at offset 0, a last pointer at offset 4 and an
 * end-of-capacity pointer at offset 8.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
/// <summary>
/// Frees the vector that holder points to at offset 12. When a buffer exists, its elements are
/// handled by cee before the buffer goes, and then the vector object itself is deleted. A null
/// pointer at offset 12 makes the call do nothing.
/// </summary>
internal static void ReleaseVector(std.tr1.gc* holder)
{
// The vector is read as a 32-bit address, so this layout assumes 4-byte pointers.
nint vector=*(int*)((nint)holder+12);
if(vector!=default(nint))
{
// A zero begin pointer means no buffer was ever allocated, so only the three words are reset and
// the object is deleted.
if(*(int*)vector!=0)
{
euc((std._Container_base0*)vector);
std._Nonscalar_ptr_iterator_tag iteratorTag=default;
// cee gets the begin and last pointers plus the word at offset 12 of the vector, so it spans
// exactly the filled range, not the spare capacity. It has to run before the buffer is deleted on
// the next line.
cee(*(int*)vector,*(int*)((nint)vector+4),(std.fz*)((nint)vector+12),iteratorTag);
delete((void*)*(int*)vector);
}
*(int*)vector=0;
*(int*)((nint)vector+4)=0;
*(int*)((nint)vector+8)=0;
// The three words are zeroed before the object is freed, so any later read through a stale copy of
// the pointer sees an empty vector.
delete((void*)vector);
}
}
/// <summary>
/// Builds a shared pointer at _Pdest by taking the contents of _Src. The object word at offset 0
/// and the reference-count word at offset 4 are zeroed in the destination and then swapped with the
/// source, so the source ends up holding the zeros. For example, a source of {0x5000, 0x6000}
/// becomes {0, 0} and the destination becomes {0x5000, 0x6000}. No reference count is changed,
/// because ownership moves instead of being copied.
/// </summary>
internal static void MoveConstructSharedPtr(std.fz* _Alval,std.tr1.fx* _Pdest,std.tr1.fx* _Src)
{
std.tr1.fx* place=_Pdest;
bool constructed=false;
try
{
// A null destination skips all writes, but the method still counts as constructed.
if(_Pdest!=null)
{
*(int*)_Pdest=0;
std.tr1.fx* refCount=(std.tr1.fx*)((nint)_Pdest+4);
*(int*)refCount=0;
// The swap runs only when the two addresses differ.
if((nint)_Pdest!=(nint)_Src)
{
// The reference-count words swap first: the destination's word, just zeroed, goes into the source.
std.tr1._Ref_count_base** refSlot=(std.tr1._Ref_count_base**)refCount;
std.tr1._Ref_count_base* previousRef=(std.tr1._Ref_count_base*)*(int*)refSlot;
*(int*)refSlot=*(int*)((nint)_Src+4);
*(int*)((nint)_Src+4)=(int)previousRef;
// Then the object pointers swap the same way, so the two words stay paired in both objects.
Dorlania.CYTETEC.PrintCreator.Statistics.CClassDataProxy* previousData=(Dorlania.CYTETEC.PrintCreator.Statistics.CClassDataProxy*)*(int*)_Pdest;
*(int*)_Pdest=*(int*)_Src;
*(int*)_Src=(int)previousData;
}
}
constructed=true;
}
finally
{
// Any exception thrown before the flag is set sends the destination to the two-argument delete,
// which (see below) does nothing.
if(!constructed)
{
delete((void*)place,(void*)_Pdest);
}
}
}
/// <summary>
/// This is the placement form used on the failure paths of the construct helpers. Its body is
/// empty, so it frees nothing and leaves the caller's storage as it was.
/// </summary>
internal static void delete(void* memory,void* place)
{
}
/// <summary>
/// Assignment operator: ddu copies the managed-object proxy part, and the method returns the
/// destination so calls can be chained the way operator= chains.
/// </summary>
internal static Dorlania.CYTETEC.PrintCreator.Search.CConvertInformationDataProxy* AssignConvertInformationDataProxy(Dorlania.CYTETEC.PrintCreator.Search.CConvertInformationDataProxy* destination,Dorlania.CYTETEC.PrintCreator.Search.CConvertInformationDataProxy* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)destination,(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
return destination;
}
internal static Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* AssignCreateImageEventArgsProxy(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* destination,Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)destination,(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
return destination;
}
/// <summary>
/// The handler base keeps its managed-object proxy at offset 8 and a second part at offset 16. ddu
/// copies the first and cgs copies the second, in that order.
/// </summary>
internal static Dorlania.CYTETEC.Common.Proxy.gh* AssignCreateImageEventHandlerBase(Dorlania.CYTETEC.Common.Proxy.gh* destination,Dorlania.CYTETEC.Common.Proxy.gh* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)destination+8),(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)source+8));
cgs((std.tr1.gk*)((nint)destination+16),(std.tr1.gk*)((nint)source+16));
return destination;
}
/// <summary>
/// cgl does the teardown for the handler by treating it as its base layout gh.
/// </summary>
internal static void DestroyCreateImageEventHandler(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandler* handler)
{
cgl((Dorlania.CYTETEC.Common.Proxy.gh*)handler);
}
/// <summary>
/// Same offsets and steps as AssignCreateImageEventHandlerBase, with the derived type passed
/// directly.
/// </summary>
internal static Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandler* AssignCreateImageEventHandler(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandler* destination,Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandler* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)destination+8),(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)source+8));
cgs((std.tr1.gk*)((nint)destination+16),(std.tr1.gk*)((nint)source+16));
return destination;
}
/// <summary>
/// Teardown goes through ddt on the managed-object proxy view of the object.
/// </summary>
internal static void DestroyCreateImageEventHandlerProxyBase(Dorlania.CYTETEC.Common.Proxy.gi* proxy)
{
ddt((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)proxy);
}
internal static Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandlerProxy* AssignCreateImageEventHandlerProxy(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandlerProxy* destination,Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandlerProxy* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)destination,(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
return destination;
}
internal static void DestroyCreateImageEventHandlerProxy(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventHandlerProxy* proxy)
{
ddt((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)proxy);
}
/// <summary>
/// Each string setter builds a managed string with bgs from two values that etr and ets read off
/// the ATL string. It then assigns that string to a property of the managed args object that bjs
/// returns for the field at offset 4.
/// </summary>
internal static void SetImageQuestionDataPath(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy,ATL.l* questionDataPath)
{
// ets is cast to uint before it reaches bgs.
string value=bgs(etr((ATL.ag*)questionDataPath),(uint)ets((ATL.ag*)questionDataPath));
((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).QuestionDataPath=value;
}
internal static void SetQuestionImagePath(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy,ATL.l* questionImagePath)
{
string value=bgs(etr((ATL.ag*)questionImagePath),(uint)ets((ATL.ag*)questionImagePath));
((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).QuestionImagePath=value;
}
internal static void SetExplanationImagePath(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy,ATL.l* explanationImagePath)
{
string value=bgs(etr((ATL.ag*)explanationImagePath),(uint)ets((ATL.ag*)explanationImagePath));
((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).ExplanationImagePath=value;
}
/// <summary>
/// The managed object is looked up again on every call and never cached, so getters and setters
/// always act on the object the proxy points to at that moment.
/// </summary>
internal static int GetImageWidth(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).ImageWidth;
}
internal static void SetImageWidth(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy,int imageWidth)
{
((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).ImageWidth=imageWidth;
}
/// <summary>
/// UnmanagedType.U1 makes the bool cross the boundary as one byte, which matches a native bool;
/// this applies to every bool getter and setter here.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetQuestionVisible(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).QuestionVisible;
}
internal static void SetQuestionVisible(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool questionVisible)
{
((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).QuestionVisible=questionVisible;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetAnswerVisible(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).AnswerVisible;
}
internal static void SetAnswerVisible(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool answerVisible)
{
((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).AnswerVisible=answerVisible;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetExplanationVisible(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).ExplanationVisible;
}
internal static void SetExplanationVisible(Dorlania.CYTETEC.PrintCreator.Search.CCreateImageEventArgsProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool explanationVisible)
{
((Dorlania.CYTETEC.PrintCreator.Search.CreateImageEventArgs)bjs((n*)((nint)proxy+4))).ExplanationVisible=explanationVisible;
}
/// <summary>
/// Only the field at offset 16 is replaced, through cgs; the managed-object proxy at offset 8 keeps
/// its value.
/// </summary>
internal static void SetCreateImageEventHandler(Dorlania.CYTETEC.Common.Proxy.gh* handler,std.tr1.gk* eventHandler)
{
cgs((std.tr1.gk*)((nint)handler+16),eventHandler);
}
/// <summary>
/// Same proxy-only assignment as the other Assign methods, for the gi layout.
/// </summary>
internal static Dorlania.CYTETEC.Common.Proxy.gi* AssignCreateImageEventHandlerProxyBase(Dorlania.CYTETEC.Common.Proxy.gi* destination,Dorlania.CYTETEC.Common.Proxy.gi* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)destination,(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
return destination;
}
/// <summary>
/// Resets an int vector to empty. An int needs no per-element teardown, so unlike ReleaseVector
/// this calls only euc and the buffer delete, and only when a buffer exists. The vector object
/// itself stays allocated.
/// </summary>
internal static void TidyIntVector(std.gj* vector)
{
if(*(int*)vector!=0)
{
euc((std._Container_base0*)vector);
delete((void*)*(int*)vector);
}
*(int*)vector=0;
*(int*)((nint)vector+4)=0;
*(int*)((nint)vector+8)=0;
}
/// <summary>
/// Appends *_Val at the last pointer and moves last ahead by 4 bytes. It has two branches because
/// _Val may point into this same vector's buffer, and growing the buffer could then leave _Val
/// pointing at freed memory.
/// </summary>
internal static void PushBackInt(std.gj* vector,int* _Val)
{
// last is read as a 32-bit value and compared below with the pointer widened to nuint.
uint last=(uint)(*(int*)((nint)vector+4));
int isInside;
// isInside is 1 only when begin <= _Val < last, meaning _Val points at an element already stored
// in this vector.
if(!((nuint)_Val>=last)&&!((uint)(*(int*)vector)>(nuint)_Val))
{
isInside=1;
}
else
{
isInside=0;
}
if((byte)isInside!=0)
{
// The offset is saved as an element index before any growth. Example: begin 0x1000 and _Val 0x1008
// give (8 >> 2) = index 2.
nint index=(nint)_Val-*(int*)vector>>2;
// When last equals the capacity end the buffer is full, and cgz is called with 1 so there is room
// for one more element.
if((int)last==*(int*)((nint)vector+8))
{
cgz(vector,1u);
}
int* place;
// The source is rebuilt from the begin pointer read after cgz. With the example above, a new begin
// of 0x2000 gives a source of 0x2008, which holds the same element.
int* source=(int*)(index*4+*(int*)vector);
// The target is also read after cgz, so it points into whatever buffer is current.
int* target=(int*)*(int*)((nint)vector+4);
place=target;
bool constructed=false;
try
{
// If the target is null nothing is written, but last still moves ahead below.
if(target!=null)
{
*target=*source;
}
constructed=true;
}
finally
{
if(!constructed)
{
delete((void*)place,(void*)target);
}
}
*(int*)((nint)vector+4)=*(int*)((nint)vector+4)+4;
}
else
{
// Here _Val lies outside the buffer, so it stays valid across growth and is read directly.
if((int)last==*(int*)((nint)vector+8))
{
cgz(vector,1u);
}
int* target=(int*)*(int*)((nint)vector+4);
int* place=target;
bool constructed=false;
try
{
if(target!=null)
{
*target=*_Val;
}
constructed=true;
}
finally
{
if(!constructed)
{
delete((void*)place,(void*)target);
}
}
*(int*)((nint)vector+4)=*(int*)((nint)vector+4)+4;
}
}
/// <summary>
/// count is not read; the whole block is freed through the one-argument delete.
/// </summary>
internal static void DeallocateInts(std.gl* allocator,int* _Ptr,uint count)
{
delete((void*)_Ptr);
}
/// <summary>
/// Copies the ints in [_First, _Last) to _Ptr and returns the address just past the last int
/// copied.
/// </summary>
internal static int* MoveInts(std.gj* vector,int* _First,int* _Last,int* _Ptr)
{
// The byte span is rounded down to whole 4-byte ints. Example: _First 0x100 and _Last 0x10C give 3
// ints, or 12 bytes.
uint byteCount=(uint)((((nint)_Last-(nint)_First>>2)*4));
// memmove handles overlapping ranges, so elements can shift within one buffer; with the example
// above the result is _Ptr + 12.
return(int*)((nint)memmove((void*)_Ptr,(void*)_First,byteCount)+(int)byteCount);
}
/// <summary>
/// Same proxy-only assignment pattern as the image event args.
/// </summary>
internal static Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventArgsProxy* AssignCreateTextEventArgsProxy(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventArgsProxy* destination,Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventArgsProxy* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)destination,(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
return destination;
}
/// <summary>
/// The text handler uses the same layout as the image handler (proxy at 8, second field at 16), but
/// copies the offset-16 field with cih instead of cgs.
/// </summary>
internal static Dorlania.CYTETEC.Common.Proxy.gs* AssignCreateTextEventHandlerBase(Dorlania.CYTETEC.Common.Proxy.gs* destination,Dorlania.CYTETEC.Common.Proxy.gs* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)destination+8),(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)source+8));
cih((std.tr1.gu*)((nint)destination+16),(std.tr1.gu*)((nint)source+16));
return destination;
}
/// <summary>
/// cia does the teardown through the gs base layout.
/// </summary>
internal static void DestroyCreateTextEventHandler(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandler* handler)
{
cia((Dorlania.CYTETEC.Common.Proxy.gs*)handler);
}
internal static Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandler* AssignCreateTextEventHandler(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandler* destination,Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandler* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)destination+8),(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)((nint)source+8));
cih((std.tr1.gu*)((nint)destination+16),(std.tr1.gu*)((nint)source+16));
return destination;
}
/// <summary>
/// Teardown runs through ddt, as it does for the image handler proxies.
/// </summary>
internal static void DestroyCreateTextEventHandlerProxyBase(Dorlania.CYTETEC.Common.Proxy.gt* proxy)
{
ddt((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)proxy);
}
internal static Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandlerProxy* AssignCreateTextEventHandlerProxy(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandlerProxy* destination,Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandlerProxy* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)destination,(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
return destination;
}
internal static void DestroyCreateTextEventHandlerProxy(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventHandlerProxy* proxy)
{
ddt((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)proxy);
}
/// <summary>
/// Same string conversion as the image setters; the result goes to a CreateTextEventArgs instead.
/// </summary>
internal static void SetTextQuestionDataPath(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventArgsProxy* proxy,ATL.l* questionDataPath)
{
string value=bgs(etr((ATL.ag*)questionDataPath),(uint)ets((ATL.ag*)questionDataPath));
((Dorlania.CYTETEC.PrintCreator.Search.CreateTextEventArgs)bjs((n*)((nint)proxy+4))).QuestionDataPath=value;
}
internal static void SetQuestionText(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventArgsProxy* proxy,ATL.l* questionText)
{
string value=bgs(etr((ATL.ag*)questionText),(uint)ets((ATL.ag*)questionText));
((Dorlania.CYTETEC.PrintCreator.Search.CreateTextEventArgs)bjs((n*)((nint)proxy+4))).QuestionText=value;
}
internal static void SetExplanationText(Dorlania.CYTETEC.PrintCreator.Search.CCreateTextEventArgsProxy* proxy,ATL.l* ExplanationText)
{
string value=bgs(etr((ATL.ag*)ExplanationText),(uint)ets((ATL.ag*)ExplanationText));
((Dorlania.CYTETEC.PrintCreator.Search.CreateTextEventArgs)bjs((n*)((nint)proxy+4))).ExplanationText=value;
}
/// <summary>
/// Replaces only the field at offset 16, through cih.
/// </summary>
internal static void SetCreateTextEventHandler(Dorlania.CYTETEC.Common.Proxy.gs* handler,std.tr1.gu* eventHandler)
{
cih((std.tr1.gu*)((nint)handler+16),eventHandler);
}
internal static Dorlania.CYTETEC.Common.Proxy.gt* AssignCreateTextEventHandlerProxyBase(Dorlania.CYTETEC.Common.Proxy.gt* destination,Dorlania.CYTETEC.Common.Proxy.gt* source)
{
ddu((Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)destination,(Dorlania.CYTETEC.Common.Proxy.CManagedObjectProxy*)source);
return destination;
}
/// <summary>
/// From here on every accessor works on the DataDisp object behind the proxy at offset 4. Scalar
/// values pass straight through with no range check, so any value a caller sends reaches the
/// managed property.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetFlgTitleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgTitleDisplay;
}
internal static void SetFlgTitleDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool flgTitleDisplay)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgTitleDisplay=flgTitleDisplay;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetFlgVerticalDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgVerticalDisplay;
}
internal static void SetFlgVerticalDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool flgVerticalDisplay)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgVerticalDisplay=flgVerticalDisplay;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetFlgTableWrap(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgTableWrap;
}
internal static void SetFlgTableWrap(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool flgTableWrap)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgTableWrap=flgTableWrap;
}
/// <summary>
/// Plain int pass-through; a zero or negative value is stored as given.
/// </summary>
internal static int GetVariateDataNumberPerTable(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).VariateDataNumberPerTable;
}
internal static void SetVariateDataNumberPerTable(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int variateDataNumberPerTable)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).VariateDataNumberPerTable=variateDataNumberPerTable;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetFlgAllHeadDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgAllHeadDisplay;
}
internal static void SetFlgAllHeadDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool flgAllHeadDisplay)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgAllHeadDisplay=flgAllHeadDisplay;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetFlgHeadDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgHeadDisplay;
}
internal static void SetFlgHeadDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool flgHeadDisplay)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgHeadDisplay=flgHeadDisplay;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetFlgLabelDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgLabelDisplay;
}
internal static void SetFlgLabelDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,[MarshalAs(UnmanagedType.U1)] bool flgLabelDisplay)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgLabelDisplay=flgLabelDisplay;
}
/// <summary>
/// Colors cross as a 16-bit short.
/// </summary>
internal static short GetHeadLabelTextColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).HeadLabelTextColor;
}
internal static void SetHeadLabelTextColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,short headLabelTextColor)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).HeadLabelTextColor=headLabelTextColor;
}
internal static int GetHeadLabelTextAlign(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).HeadLabelTextAlign;
}
internal static void SetHeadLabelTextAlign(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int headLabelTextAlign)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).HeadLabelTextAlign=headLabelTextAlign;
}
/// <summary>
/// Array getter: the caller passes a buffer and its length, and cvu fills the buffer from the
/// managed array. Its int result is returned to the caller unchanged.
/// </summary>
internal static int GetFlgDataDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int* flgDataDisplay,int buffLength)
{
Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp dataDisp=(Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4));
return cvu(flgDataDisplay,buffLength,dataDisp.FlgDataDisplay);
}
/// <summary>
/// Array setter: cvv builds the array from length ints at the pointer, and the whole property is
/// replaced, not merged.
/// </summary>
internal static void SetFlgDataDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int* flgDataDisplay,int length)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgDataDisplay=cvv(flgDataDisplay,length);
}
/// <summary>
/// The short-array pair uses bjx to read and bjy to write, in the same buffer-and-length shape as
/// the int arrays.
/// </summary>
internal static int GetDataTextColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,short* dataTextColor,int buffLength)
{
Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp dataDisp=(Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4));
return bjx(dataTextColor,buffLength,dataDisp.DataTextColor);
}
internal static void SetDataTextColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,short* dataTextColor,int length)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).DataTextColor=bjy(dataTextColor,length);
}
internal static int GetDataTextAlign(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).DataTextAlign;
}
internal static void SetDataTextAlign(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int dataTextAlign)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).DataTextAlign=dataTextAlign;
}
/// <summary>
/// These int arrays go through bjz and bka, not the cvu and cvv pair that the flag arrays use.
/// </summary>
internal static int GetDataFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int* dataFractionalDigit,int buffLength)
{
Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp dataDisp=(Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4));
return bjz(dataFractionalDigit,buffLength,dataDisp.DataFractionalDigit);
}
internal static void SetDataFractionalDigit(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int* dataFractionalDigit,int length)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).DataFractionalDigit=bka(dataFractionalDigit,length);
}
/// <summary>
/// Uses the same cvu and cvv pair as FlgDataDisplay.
/// </summary>
internal static int GetFlgPlusSymbolDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int* flgPlusSymbolDisplay,int buffLength)
{
Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp dataDisp=(Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4));
return cvu(flgPlusSymbolDisplay,buffLength,dataDisp.FlgPlusSymbolDisplay);
}
internal static void SetFlgPlusSymbolDisplay(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int* flgPlusSymbolDisplay,int length)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FlgPlusSymbolDisplay=cvv(flgPlusSymbolDisplay,length);
}
/// <summary>
/// The line-style accessors below are int pass-throughs with no range check.
/// </summary>
internal static int GetLabelDataLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).LabelDataLineStyle;
}
internal static void SetLabelDataLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int labelDataLineStyle)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).LabelDataLineStyle=labelDataLineStyle;
}
internal static int GetHeadDataLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).HeadDataLineStyle;
}
internal static void SetHeadDataLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int headDataLineStyle)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).HeadDataLineStyle=headDataLineStyle;
}
internal static int GetDataSeriesLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).DataSeriesLineStyle;
}
internal static void SetDataSeriesLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int dataSeriesLineStyle)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).DataSeriesLineStyle=dataSeriesLineStyle;
}
internal static int GetVariateDataLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).VariateDataLineStyle;
}
internal static void SetVariateDataLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int variateDataLineStyle)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).VariateDataLineStyle=variateDataLineStyle;
}
internal static int GetOutLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).OutLineStyle;
}
internal static void SetOutLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int outLineStyle)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).OutLineStyle=outLineStyle;
}
internal static int GetOverOutLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).OverOutLineStyle;
}
internal static void SetOverOutLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int overOutLineStyle)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).OverOutLineStyle=overOutLineStyle;
}
/// <summary>
/// Rule-line and frame colors cross as shorts, like the label text color.
/// </summary>
internal static short GetRuleLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).RuleLineColor;
}
internal static void SetRuleLineColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,short ruleLineColor)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).RuleLineColor=ruleLineColor;
}
internal static int GetFrameLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FrameLineStyle;
}
internal static void SetFrameLineStyle(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int frameLineStyle)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FrameLineStyle=frameLineStyle;
}
internal static short GetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FrameColor;
}
internal static void SetFrameColor(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,short frameColor)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).FrameColor=frameColor;
}
/// <summary>
/// Mode value forwarded as a plain int, both ways.
/// </summary>
internal static int GetRuleFrameLineMode(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy)
{
return((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).RuleFrameLineMode;
}
internal static void SetRuleFrameLineMode(Dorlania.CYTETEC.PrintCreator.Statistics.CDataDispProxy* proxy,int ruleFrameLineMode)
{
((Dorlania.CYTETEC.PrintCreator.Statistics.DataDisp)bjs((n*)((nint)proxy+4))).RuleFrameLineMode=ruleFrameLineMode;
}
}
