/*
 * Connects native structures to managed objects for PDF output and print-XML settings by reading
 * and writing fields at fixed byte offsets through raw pointers. Ref-counted slots are 8 bytes
 * each: an object word, then a ref-count word. These slots are built, moved and torn down inside
 * vectors whose words are begin at 0, end at 4 and a limit at 8, with an allocator at 12. Each
 * managed object is reached through a GCHandle stored at offset 4 of its proxy, which bjs resolves
 * before any cast or call. PDF settings and bookmarks are plain field copies at offsets, and the
 * PrintController accessors forward each value to the resolved managed object.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Dorlania.Common.PDF;
using Dorlania.CYTETEC.Common.Proxy;
using Dorlania.CYTETEC.PrintCreator.Search.JPrint;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML;

internal partial class Module1
{
    /// <summary>
    /// Builds a slot at ptr as a copy of value. Both words are zeroed first, so the slot stays an
    /// empty pointer when value has no ref-count block or ceu rejects it. Only when both checks
    /// pass does dde receive the proxy and the block. A null ptr is skipped, but the call still
    /// counts as constructed.
    /// </summary>
    internal static unsafe void ConstructDataProxyPointer(std.tr1.jp* ptr, std.tr1.jp* value)
    {
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = 0;
                *(int*)((byte*)ptr + 4) = 0;
                // The ref-count block sits at offset 4 and the proxy at offset 0. Both are read
                // from value, so only ptr is written.
                std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)value + 4);
                CJPrintDataProxy* proxy = *(CJPrintDataProxy**)value;
                if (rep != null && ceu(rep))
                {
                    dde((std.tr1.js*)ptr, proxy, rep);
                }
            }
            constructed = true;
        }
        finally
        {
            // Runs only when an exception left the body before the flag was set. The slot's memory
            // then goes to delete and the exception keeps propagating.
            if (!constructed)
            {
                delete(ptr, ptr);
            }
        }
    }

    /// <summary>
    /// Tears down a vector of data proxy slots. When begin is non-zero, the slots in [begin, end)
    /// go to dcp with the allocator at offset 12, and then the buffer is deleted. All three words
    /// are zeroed either way, so the vector reads as empty. Bit 0 of flags also frees the vector's
    /// own memory: flags 1 or 3 delete it, while 0 or 2 keep it. The same pointer is returned in
    /// both cases.
    /// </summary>
    internal static unsafe void* DestroyDataProxyVector(std.jo* vector, uint flags)
    {
        // A zero begin word means no buffer exists, so there is nothing to walk or delete.
        if (*(int*)vector != 0)
        {
            euc((std._Container_base0*)vector);
            std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
            dcp(*(std.tr1.jp**)vector, *(std.tr1.jp**)((byte*)vector + 4), (std.jq*)((byte*)vector + 12), tag);
            delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        if ((flags & 1u) != 0u)
        {
            delete(vector);
        }
        return vector;
    }

    /// <summary>
    /// The holder keeps its vector pointer at offset 12. A null pointer makes this a no-op.
    /// Otherwise the vector is emptied the same way as in DestroyDataProxyVector and then always
    /// deleted.
    /// </summary>
    internal static unsafe void DestroyDataProxyVectorHolder(std.tr1.jt* holder)
    {
        std.jo* vector = *(std.jo**)((byte*)holder + 12);
        if (vector != null)
        {
            if (*(int*)vector != 0)
            {
                euc((std._Container_base0*)vector);
                std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
                dcp(*(std.tr1.jp**)vector, *(std.tr1.jp**)((byte*)vector + 4), (std.jq*)((byte*)vector + 12), tag);
                delete(*(void**)vector);
            }
            *(int*)vector = 0;
            *(int*)((byte*)vector + 4) = 0;
            *(int*)((byte*)vector + 8) = 0;
            delete(vector);
        }
    }

    /// <summary>
    /// Moves source into destination without touching any ref count. Destination is zeroed, then
    /// both words are swapped, so source ends up holding the zeros and is left as an empty pointer.
    /// </summary>
    internal static unsafe void MoveDataProxyPointer(std.jq* allocator, std.tr1.jp* destination, std.tr1.jp* source)
    {
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(int*)destination = 0;
                *(int*)((byte*)destination + 4) = 0;
                // When both arguments name the same slot, the swap is skipped.
                if (destination != source)
                {
                    std.tr1._Ref_count_base** destinationRep = (std.tr1._Ref_count_base**)((byte*)destination + 4);
                    std.tr1._Ref_count_base* rep = *destinationRep;
                    *destinationRep = *(std.tr1._Ref_count_base**)((byte*)source + 4);
                    *(std.tr1._Ref_count_base**)((byte*)source + 4) = rep;
                    CJPrintDataProxy* proxy = *(CJPrintDataProxy**)destination;
                    *(CJPrintDataProxy**)destination = *(CJPrintDataProxy**)source;
                    *(CJPrintDataProxy**)source = proxy;
                }
            }
            constructed = true;
        }
        finally
        {
            // As in the other constructors, delete runs only if the body threw before the flag was
            // set.
            if (!constructed)
            {
                delete(destination, destination);
            }
        }
    }

    internal static unsafe void ReleaseDataProxyPointer(std.tr1.jw* pointer)
    {
        ddk((std.tr1.jx*)pointer);
    }

    /// <summary>
    /// Points target's existing GCHandle, the int at offset 4, at the object that source resolves
    /// to. Both proxies then refer to the same managed object while each keeps its own handle. The
    /// handle is read as a 32-bit int, matching the 4-byte words used across these layouts.
    /// </summary>
    internal static unsafe CManagedObjectProxy* AssignManagedObjectProxy(CManagedObjectProxy* target, CManagedObjectProxy* source)
    {
        // The object is taken from source before target's handle is touched, so passing the same
        // proxy twice leaves it unchanged.
        object value = bjs((n*)((byte*)source + 4));
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)target + 4)));
        handle.Target = value;
        return target;
    }

    /// <summary>
    /// Calls Dispose only when the resolved object implements IDisposable; any other object, or
    /// null, is left alone. The GCHandle itself is not freed here, so the proxy can still be
    /// resolved afterwards.
    /// </summary>
    internal static unsafe void DisposeManagedObject(CManagedObjectProxy* proxy)
    {
        IDisposable disposable = bjs((n*)((byte*)proxy + 4)) as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }
    }

    /// <summary>
    /// Equality uses the virtual Equals of proxy's object, so that object's type decides the
    /// result. If that object is null, the call throws NullReferenceException, while a null object
    /// from other is simply passed as the argument.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ManagedObjectEquals(CManagedObjectProxy* proxy, CManagedObjectProxy* other)
    {
        object value = bjs((n*)((byte*)other + 4));
        return bjs((n*)((byte*)proxy + 4)).Equals(value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsManagedObjectNull(CManagedObjectProxy* proxy)
    {
        return bjs((n*)((byte*)proxy + 4)) == null;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and writes its IntPtr into the first word of
    /// handle. Later calls such as AssignManagedObjectProxy can then retarget it without
    /// allocating. The handle stays allocated after this method returns.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe n* InitializeHandle(n* handle)
    {
        IntPtr allocated = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(void**)handle = allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// The bookmark layout is a title string at offset 0, a page int at offset 4 and a std.tr1.ka
    /// field at offset 8.
    /// </summary>
    internal static unsafe void SetBookmarkTitle(CPdfBookmark* bookmark, ATL.l* title)
    {
        etx((ATL.l*)bookmark, title);
    }

    internal static unsafe int GetBookmarkPage(CPdfBookmark* bookmark)
    {
        // The page is returned exactly as stored; no range is enforced by either accessor.
        return *(int*)((byte*)bookmark + 4);
    }

    internal static unsafe void SetBookmarkPage(CPdfBookmark* bookmark, int page)
    {
        *(int*)((byte*)bookmark + 4) = page;
    }

    /// <summary>
    /// Copies all three bookmark fields in layout order. The page is a plain int copy, the title
    /// goes through etx and the offset-8 field through dem. Target is returned.
    /// </summary>
    internal static unsafe CPdfBookmark* AssignBookmark(CPdfBookmark* target, CPdfBookmark* source)
    {
        etx((ATL.l*)target, (ATL.l*)source);
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        dem((std.tr1.ka*)((byte*)target + 8), (std.tr1.ka*)((byte*)source + 8));
        return target;
    }

    internal static unsafe void DestroyBookmarkCollection(std.tr1.ka* collection)
    {
        dep((std.tr1.ke*)collection);
    }

    /// <summary>
    /// Appends a copy of value to a bookmark vector made of 8-byte slots. If value lies inside
    /// [begin, end), its position is kept as an index. The source is then rebuilt from begin as
    /// re-read after the deq call, so the copy follows the buffer even if begin changed. Example:
    /// begin 0x1000 and value 0x1010 give index 0x10 &gt;&gt; 3 = 2; if begin reads 0x2000
    /// afterwards, the copy is taken from 0x2010. Values outside the buffer are copied directly.
    /// </summary>
    internal static unsafe void AddBookmarkPointer(std.kb* vector, std.tr1.kc* value)
    {
        uint end = *(uint*)((byte*)vector + 4);
        // The addresses are compared as unsigned 32-bit values, matching the 4-byte words of the
        // layout.
        bool inside = (uint)value < end && *(uint*)vector <= (uint)value;
        if (inside)
        {
            uint index = ((uint)value - *(uint*)vector) >> 3;
            // The growth step runs only when end equals the limit word, meaning no spare slot
            // remains.
            if (end == *(uint*)((byte*)vector + 8))
            {
                deq(vector, 1u);
            }
            // The new slot is built at the current end. End advances by 8 only after construction
            // returns, so a throw leaves the element count unchanged.
            ConstructBookmarkPointer((std.kd*)((byte*)vector + 12), *(std.tr1.kc**)((byte*)vector + 4), (std.tr1.kc*)(*(byte**)vector + index * 8u));
            *(int*)((byte*)vector + 4) += 8;
        }
        else
        {
            // The outside case needs the same growth check before writing at end.
            if (end == *(uint*)((byte*)vector + 8))
            {
                deq(vector, 1u);
            }
            ConstructBookmarkPointerAt(*(std.tr1.kc**)((byte*)vector + 4), value);
            *(int*)((byte*)vector + 4) += 8;
        }
    }

    /// <summary>
    /// Forwards the slot to der, which handles its release.
    /// </summary>
    internal static unsafe void DestroyBookmarkPointer(std.tr1.kc* pointer)
    {
        der((std.tr1.kf*)pointer);
    }

    internal static unsafe void DeallocateBookmarkPointer(std.kd* allocator, std.tr1.kc* ptr, uint count)
    {
        delete(ptr);
    }

    /// <summary>
    /// Bookmark counterpart of ConstructDataProxyPointer. The slot is zeroed first, and dfp
    /// receives the bookmark and ref-count block only when the block is non-null and ceu accepts
    /// it.
    /// </summary>
    internal static unsafe void ConstructBookmarkPointer(std.kd* allocator, std.tr1.kc* destination, std.tr1.kc* source)
    {
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(int*)destination = 0;
                *(int*)((byte*)destination + 4) = 0;
                std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)source + 4);
                CPdfBookmark* bookmark = *(CPdfBookmark**)source;
                if (rep != null && ceu(rep))
                {
                    dfp((std.tr1.kf*)destination, bookmark, rep);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // Runs only when an exception escaped before the flag was set.
                delete(destination, destination);
            }
        }
    }

    /// <summary>
    /// Passes [first, last) and the target ptr to dfo together with the vector's allocator at
    /// offset 12, and returns dfo's result unchanged.
    /// </summary>
    internal static unsafe std.tr1.kc* MoveBookmarkPointers(std.kb* vector, std.tr1.kc* first, std.tr1.kc* last, std.tr1.kc* ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return dfo(first, last, ptr, (std.kd*)((byte*)vector + 12), 0, tag);
    }

    /// <summary>
    /// Same construction as ConstructBookmarkPointer but without an allocator. AddBookmarkPointer
    /// uses it when value lies outside the vector.
    /// </summary>
    internal static unsafe void ConstructBookmarkPointerAt(std.tr1.kc* ptr, std.tr1.kc* value)
    {
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = 0;
                *(int*)((byte*)ptr + 4) = 0;
                std.tr1._Ref_count_base* rep = *(std.tr1._Ref_count_base**)((byte*)value + 4);
                CPdfBookmark* bookmark = *(CPdfBookmark**)value;
                if (rep != null && ceu(rep))
                {
                    dfp((std.tr1.kf*)ptr, bookmark, rep);
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(ptr, ptr);
            }
        }
    }

    /// <summary>
    /// Bookmark counterpart of DestroyDataProxyVector, walking the slots through dfa. Bit 0 of
    /// flags again decides whether the vector object itself is deleted, and the pointer is returned
    /// either way.
    /// </summary>
    internal static unsafe void* DestroyBookmarkVector(std.kb* vector, uint flags)
    {
        if (*(int*)vector != 0)
        {
            euc((std._Container_base0*)vector);
            std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
            dfa(*(std.tr1.kc**)vector, *(std.tr1.kc**)((byte*)vector + 4), (std.kd*)((byte*)vector + 12), tag);
            delete(*(void**)vector);
        }
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        if ((flags & 1u) != 0u)
        {
            delete(vector);
        }
        return vector;
    }

    /// <summary>
    /// The vector pointer sits at offset 12 of the holder. A null pointer is skipped; otherwise the
    /// vector is emptied and then always deleted.
    /// </summary>
    internal static unsafe void DestroyBookmarkVectorHolder(std.tr1.kg* holder)
    {
        std.kb* vector = *(std.kb**)((byte*)holder + 12);
        if (vector != null)
        {
            if (*(int*)vector != 0)
            {
                euc((std._Container_base0*)vector);
                std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
                dfa(*(std.tr1.kc**)vector, *(std.tr1.kc**)((byte*)vector + 4), (std.kd*)((byte*)vector + 12), tag);
                delete(*(void**)vector);
            }
            *(int*)vector = 0;
            *(int*)((byte*)vector + 4) = 0;
            *(int*)((byte*)vector + 8) = 0;
            delete(vector);
        }
    }

    /// <summary>
    /// Bookmark counterpart of MoveDataProxyPointer. Destination is zeroed and then swapped with
    /// source, so source is left as an empty pointer and no ref count changes.
    /// </summary>
    internal static unsafe void MoveBookmarkPointer(std.kd* allocator, std.tr1.kc* destination, std.tr1.kc* source)
    {
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(int*)destination = 0;
                *(int*)((byte*)destination + 4) = 0;
                if (destination != source)
                {
                    std.tr1._Ref_count_base** destinationRep = (std.tr1._Ref_count_base**)((byte*)destination + 4);
                    std.tr1._Ref_count_base* rep = *destinationRep;
                    *destinationRep = *(std.tr1._Ref_count_base**)((byte*)source + 4);
                    *(std.tr1._Ref_count_base**)((byte*)source + 4) = rep;
                    CPdfBookmark* bookmark = *(CPdfBookmark**)destination;
                    *(CPdfBookmark**)destination = *(CPdfBookmark**)source;
                    *(CPdfBookmark**)source = bookmark;
                }
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(destination, destination);
            }
        }
    }

    /// <summary>
    /// The settings layout is nine strings at offsets 0 to 32, in the order of these setters from
    /// PDF path to user password. Permissions follow at 36, key size at 40 and open-after-create at
    /// 44. Then come the XPS path string at 48, the engine type at 52 and a std.tr1.ka field at 56.
    /// </summary>
    internal static unsafe void SetPdfFilePath(CPdfSettings* settings, ATL.l* pdfFilePath)
    {
        etx((ATL.l*)settings, pdfFilePath);
    }

    internal static unsafe void SetPdfTitle(CPdfSettings* settings, ATL.l* title)
    {
        etx((ATL.l*)((byte*)settings + 4), title);
    }

    internal static unsafe void SetPdfSubject(CPdfSettings* settings, ATL.l* subject)
    {
        etx((ATL.l*)((byte*)settings + 8), subject);
    }

    internal static unsafe void SetPdfAuthor(CPdfSettings* settings, ATL.l* author)
    {
        etx((ATL.l*)((byte*)settings + 12), author);
    }

    internal static unsafe void SetPdfKeywords(CPdfSettings* settings, ATL.l* keywords)
    {
        etx((ATL.l*)((byte*)settings + 16), keywords);
    }

    internal static unsafe void SetPdfCreator(CPdfSettings* settings, ATL.l* creator)
    {
        etx((ATL.l*)((byte*)settings + 20), creator);
    }

    internal static unsafe void SetPdfProducer(CPdfSettings* settings, ATL.l* producer)
    {
        etx((ATL.l*)((byte*)settings + 24), producer);
    }

    internal static unsafe void SetPdfOwnerPassword(CPdfSettings* settings, ATL.l* ownerPassword)
    {
        etx((ATL.l*)((byte*)settings + 28), ownerPassword);
    }

    internal static unsafe void SetPdfUserPassword(CPdfSettings* settings, ATL.l* userPassword)
    {
        etx((ATL.l*)((byte*)settings + 32), userPassword);
    }

    internal static unsafe CPdfSettings.PDF_PERMISSION_FLAGS GetPdfPermissions(CPdfSettings* settings)
    {
        // The int at offset 36 is cast back without any check, so bit patterns written by the uint
        // overload come back unchanged.
        return (CPdfSettings.PDF_PERMISSION_FLAGS)(*(int*)((byte*)settings + 36));
    }

    internal static unsafe void SetPdfPermissions(CPdfSettings* settings, CPdfSettings.PDF_PERMISSION_FLAGS permissions)
    {
        *(int*)((byte*)settings + 36) = (int)permissions;
    }

    /// <summary>
    /// Stores the raw bits with no enum check. For example, 0xFFFFFFFF is stored as -1 and reads
    /// back through GetPdfPermissions as all bits set.
    /// </summary>
    internal static unsafe void SetPdfPermissions(CPdfSettings* settings, uint permissions)
    {
        *(int*)((byte*)settings + 36) = (int)permissions;
    }

    internal static unsafe CPdfSettings.PDF_ENCRYPTION_KEY_SIZE GetPdfEncryptionKeySize(CPdfSettings* settings)
    {
        // The key size is read back without validation; any int written at offset 40 is returned
        // as the enum.
        return (CPdfSettings.PDF_ENCRYPTION_KEY_SIZE)(*(int*)((byte*)settings + 40));
    }

    internal static unsafe void SetPdfEncryptionKeySize(CPdfSettings* settings, CPdfSettings.PDF_ENCRYPTION_KEY_SIZE encryptionKeySize)
    {
        *(int*)((byte*)settings + 40) = (int)encryptionKeySize;
    }

    internal static unsafe int GetOpenAfterCreate(CPdfSettings* settings)
    {
        // The field is a plain int rather than a bool, so any non-zero value is kept exactly as
        // given.
        return *(int*)((byte*)settings + 44);
    }

    internal static unsafe void SetOpenAfterCreate(CPdfSettings* settings, int openAfterCreate)
    {
        *(int*)((byte*)settings + 44) = openAfterCreate;
    }

    internal static unsafe void SetXpsFilePath(CPdfSettings* settings, ATL.l* xpsFilePath)
    {
        etx((ATL.l*)((byte*)settings + 48), xpsFilePath);
    }

    internal static unsafe int GetEngineType(CPdfSettings* settings)
    {
        // The engine type is an unchecked int; whatever SetEngineType stored is returned.
        return *(int*)((byte*)settings + 52);
    }

    internal static unsafe void SetEngineType(CPdfSettings* settings, int engineType)
    {
        *(int*)((byte*)settings + 52) = engineType;
    }

    /// <summary>
    /// Copies every settings field in offset order. Strings go through etx, ints are copied
    /// directly and the offset-56 field goes through dem. Target is returned.
    /// </summary>
    internal static unsafe CPdfSettings* AssignPdfSettings(CPdfSettings* target, CPdfSettings* source)
    {
        etx((ATL.l*)target, (ATL.l*)source);
        etx((ATL.l*)((byte*)target + 4), (ATL.l*)((byte*)source + 4));
        etx((ATL.l*)((byte*)target + 8), (ATL.l*)((byte*)source + 8));
        etx((ATL.l*)((byte*)target + 12), (ATL.l*)((byte*)source + 12));
        etx((ATL.l*)((byte*)target + 16), (ATL.l*)((byte*)source + 16));
        etx((ATL.l*)((byte*)target + 20), (ATL.l*)((byte*)source + 20));
        etx((ATL.l*)((byte*)target + 24), (ATL.l*)((byte*)source + 24));
        etx((ATL.l*)((byte*)target + 28), (ATL.l*)((byte*)source + 28));
        etx((ATL.l*)((byte*)target + 32), (ATL.l*)((byte*)source + 32));
        *(int*)((byte*)target + 36) = *(int*)((byte*)source + 36);
        *(int*)((byte*)target + 40) = *(int*)((byte*)source + 40);
        *(int*)((byte*)target + 44) = *(int*)((byte*)source + 44);
        etx((ATL.l*)((byte*)target + 48), (ATL.l*)((byte*)source + 48));
        *(int*)((byte*)target + 52) = *(int*)((byte*)source + 52);
        dem((std.tr1.ka*)((byte*)target + 56), (std.tr1.ka*)((byte*)source + 56));
        return target;
    }

    /// <summary>
    /// Delegates to AssignManagedObjectProxy, which relies on the controller proxy keeping its
    /// GCHandle at offset 4 as well.
    /// </summary>
    internal static unsafe CPrintXMLControllerProxy* AssignPrintXMLControllerProxy(CPrintXMLControllerProxy* target, CPrintXMLControllerProxy* source)
    {
        AssignManagedObjectProxy((CManagedObjectProxy*)target, (CManagedObjectProxy*)source);
        return target;
    }

    /// <summary>
    /// Sets the static PrintController.FilePath from path before loading by file name. That value
    /// is therefore shared by every controller and stays set after the call. The cast throws
    /// InvalidCastException if the handle's object is not a PrintController, and the bool from Load
    /// crosses as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Load(CPrintXMLControllerProxy* proxy, ATL.l* path, ATL.l* fname)
    {
        PrintController controller = (PrintController)bjs((n*)((byte*)proxy + 4));
        PrintController.FilePath = bgs(etr((ATL.ag*)path), (uint)ets((ATL.ag*)path));
        string name = bgs(etr((ATL.ag*)fname), (uint)ets((ATL.ag*)fname));
        return controller.Load(name);
    }

    /// <summary>
    /// Follows the same steps as Load but ends in controller.Save. Because Save sets FilePath
    /// itself, it does not depend on an earlier Load.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Save(CPrintXMLControllerProxy* proxy, ATL.l* path, ATL.l* fname)
    {
        PrintController controller = (PrintController)bjs((n*)((byte*)proxy + 4));
        PrintController.FilePath = bgs(etr((ATL.ag*)path), (uint)ets((ATL.ag*)path));
        string name = bgs(etr((ATL.ag*)fname), (uint)ets((ATL.ag*)fname));
        return controller.Save(name);
    }

    /// <summary>
    /// The string is built by bgs from the etr and ets results of value before the assignment.
    /// Every string setter below uses the same pattern.
    /// </summary>
    internal static unsafe void SetAuthor(CPrintXMLControllerProxy* proxy, ATL.l* value)
    {
        string str = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
        ((PrintController)bjs((n*)((byte*)proxy + 4))).Author = str;
    }

    internal static unsafe void SetComment(CPrintXMLControllerProxy* proxy, ATL.l* value)
    {
        string str = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
        ((PrintController)bjs((n*)((byte*)proxy + 4))).Comment = str;
    }

    /// <summary>
    /// Each accessor resolves the handle again and casts to PrintController on every call, so
    /// nothing is cached. A handle with a null target makes the member access throw
    /// NullReferenceException.
    /// </summary>
    internal static unsafe int PrintStyle_Paper_Size_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Paper_Size;
    }

    internal static unsafe void PrintStyle_Paper_Size_set(CPrintXMLControllerProxy* proxy, int value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Paper_Size = value;
    }

    internal static unsafe int PrintStyle_Paper_DirectionAndColumns_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Paper_DirectionAndColumns;
    }

    internal static unsafe void PrintStyle_Paper_DirectionAndColumns_set(CPrintXMLControllerProxy* proxy, int value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Paper_DirectionAndColumns = value;
    }

    /// <summary>
    /// Bool returns and parameters cross as one-byte values through the U1 marshaling attributes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_Layout_LayoutAttributes_Question_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_Question;
    }

    internal static unsafe void PrintStyle_Layout_LayoutAttributes_Question_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_Question = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_Layout_LayoutAttributes_Answer_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_Answer;
    }

    internal static unsafe void PrintStyle_Layout_LayoutAttributes_Answer_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_Answer = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_Layout_LayoutAttributes_Explanation_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_Explanation;
    }

    internal static unsafe void PrintStyle_Layout_LayoutAttributes_Explanation_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_Explanation = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_Layout_LayoutAttributes_ExplanationMark_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_ExplanationMark;
    }

    internal static unsafe void PrintStyle_Layout_LayoutAttributes_ExplanationMark_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_LayoutAttributes_ExplanationMark = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_Layout_Block_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_Block;
    }

    internal static unsafe void PrintStyle_Layout_Block_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_Block = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_Layout_BreakPageForBlock_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_BreakPageForBlock;
    }

    internal static unsafe void PrintStyle_Layout_BreakPageForBlock_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_Layout_BreakPageForBlock = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_HeaderFooter_Title_Visible_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_Title_Visible;
    }

    internal static unsafe void PrintStyle_HeaderFooter_Title_Visible_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_Title_Visible = value;
    }

    /// <summary>
    /// The title string can only be set here; the value passes through unchanged after conversion.
    /// </summary>
    internal static unsafe void PrintStyle_HeaderFooter_Title_String_set(CPrintXMLControllerProxy* proxy, ATL.l* value)
    {
        string str = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_Title_String = str;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PrintStyle_HeaderFooter_NameField_Visible_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_NameField_Visible;
    }

    internal static unsafe void PrintStyle_HeaderFooter_NameField_Visible_set(CPrintXMLControllerProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_NameField_Visible = value;
    }

    internal static unsafe int PrintStyle_HeaderFooter_NameField_Position_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_NameField_Position;
    }

    internal static unsafe void PrintStyle_HeaderFooter_NameField_Position_set(CPrintXMLControllerProxy* proxy, int value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_NameField_Position = value;
    }

    internal static unsafe int PrintStyle_HeaderFooter_NameField_Border_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_NameField_Border;
    }

    internal static unsafe void PrintStyle_HeaderFooter_NameField_Border_set(CPrintXMLControllerProxy* proxy, int value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_NameField_Border = value;
    }

    /// <summary>
    /// The name-field string follows the same conversion as the other string setters.
    /// </summary>
    internal static unsafe void PrintStyle_HeaderFooter_NameField_String_set(CPrintXMLControllerProxy* proxy, ATL.l* value)
    {
        string str = bgs(etr((ATL.ag*)value), (uint)ets((ATL.ag*)value));
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_NameField_String = str;
    }

    internal static unsafe int PrintStyle_HeaderFooter_Display_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_Display;
    }

    internal static unsafe void PrintStyle_HeaderFooter_Display_set(CPrintXMLControllerProxy* proxy, int value)
    {
        ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_Display = value;
    }

    /// <summary>
    /// The header margin is returned as the controller's int, with no conversion.
    /// </summary>
    internal static unsafe int PrintStyle_HeaderFooter_HeaderMargin_get(CPrintXMLControllerProxy* proxy)
    {
        return ((PrintController)bjs((n*)((byte*)proxy + 4))).PrintStyle_HeaderFooter_HeaderMargin;
    }
}
