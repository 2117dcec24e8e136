/*
 * Bridges native proxy objects to managed objects, and holds 32-bit native container routines for
 * vectors of doubles and for vectors of those vectors. Each controller, reader and frequency-data
 * function takes a native proxy, passes the slot at offset 4 to bjs, casts the result to the
 * managed class and forwards one get, set or command call, turning native strings into managed
 * strings where needed. The problem-info functions read and write the native record by fixed byte
 * offsets, so they must all agree with drg and drj on one layout: ints at 4, 32 and 52, string
 * slots from 8 to 48 and a flag byte at 56. The vector functions treat each container as three
 * 32-bit words (first, last, capacity end) and move or release storage by rewriting those words.
 */
using System;
using System.Runtime.InteropServices;
using Dorlania.CYTETEC.Common.Proxy;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML;
using Dorlania.CYTETEC.PrintCreator.Search;
using Dorlania.CYTETEC.PrintCreator.Search.DataReader;
using Dorlania.CYTETEC.PrintCreator.Statistics;
using ManagedObjectRoot = n;
using CStringW = ATL.l;
using CSimpleStringW = ATL.ag;
using DoubleVector = std.ko;
using DoubleVectorVector = std.kn;
using DoubleAllocator = std.kp;
using DoubleVectorAllocator = std.kr;
using ConstIterator = std.km;

internal unsafe partial class Module1 
{
    #region CPrintXMLController.cpp
    
    /// <summary>
    /// Every controller function below resolves the managed PrintController again on each call,
    /// through bjs on the slot at offset 4, so nothing is cached between calls; idx is passed
    /// through without any check here.
    /// </summary>
    internal static void dpy(CPrintXMLControllerProxy* o, int idx, 
        [MarshalAs(UnmanagedType.U1)] bool value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleLayoutQuestion(idx, value);
    }

    /// <summary>
    /// The return attribute makes the bool cross back to native code as a single byte, the same
    /// width as the U1 parameters of the setters.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dpz(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleLayoutAnswer(idx);
    }

    internal static void dqa(CPrintXMLControllerProxy* o, int idx, 
        [MarshalAs(UnmanagedType.U1)] bool value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleLayoutAnswer(idx, value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dqb(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleLayoutExplanation(idx);
    }

    internal static void dqc(CPrintXMLControllerProxy* o, int idx, 
        [MarshalAs(UnmanagedType.U1)] bool value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleLayoutExplanation(idx, value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dqd(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleLayoutExplanationMark(idx);
    }

    internal static void dqe(CPrintXMLControllerProxy* o, int idx, 
        [MarshalAs(UnmanagedType.U1)] bool value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleLayoutExplanationMark(idx, value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dqf(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleProblemNoVisible(idx);
    }

    internal static void dqg(CPrintXMLControllerProxy* o, int idx, 
        [MarshalAs(UnmanagedType.U1)] bool value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleProblemNoVisible(idx, value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dqh(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleProblemNoReStart(idx);
    }

    internal static void dqi(CPrintXMLControllerProxy* o, int idx, 
        [MarshalAs(UnmanagedType.U1)] bool value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleProblemNoReStart(idx, value);
    }

    /// <summary>
    /// Int-valued layout settings, such as the start number and the interval rows, travel as plain
    /// 32-bit values with no marshalling attribute, so any value, zero or negative included, is
    /// forwarded as is.
    /// </summary>
    internal static int dqj(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleProblemNoStartNumber(idx);
    }

    internal static void dqk(CPrintXMLControllerProxy* o, int idx, int value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleProblemNoStartNumber(idx, value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dql(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleBorderQuestion(idx);
    }

    internal static void dqm(CPrintXMLControllerProxy* o, int idx, 
        [MarshalAs(UnmanagedType.U1)] bool value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleBorderQuestion(idx, value);
    }

    internal static int dqn(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleIntervalProblemRows(idx);
    }

    internal static void dqo(CPrintXMLControllerProxy* o, int idx, int value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleIntervalProblemRows(idx, value);
    }

    internal static int dqp(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleIntervalQuestionRows(idx);
    }

    internal static void dqq(CPrintXMLControllerProxy* o, int idx, int value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleIntervalQuestionRows(idx, value);
    }

    internal static int dqr(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleIntervalAnswerRows(idx);
    }

    internal static void dqs(CPrintXMLControllerProxy* o, int idx, int value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleIntervalAnswerRows(idx, value);
    }

    internal static int dqt(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsProblemStyleIntervalExplanationRows(idx);
    }

    internal static void dqu(CPrintXMLControllerProxy* o, int idx, int value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsProblemStyleIntervalExplanationRows(idx, value);
    }

    /// <summary>
    /// The break type crosses the boundary as an int, not an enum, so native callers pass the raw
    /// numeric code.
    /// </summary>
    internal static int dqv(CPrintXMLControllerProxy* o, int idx) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).GetProblemsBreakType(idx);
    }

    internal static void dqw(CPrintXMLControllerProxy* o, int idx, int value) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).SetProblemsBreakType(idx, value);
    }

    /// <summary>
    /// Hands the int that AddHeader yields to the native caller unchanged; the Add and Clear
    /// functions that follow do the same for footers, problems and breaks.
    /// </summary>
    internal static int dqx(CPrintXMLControllerProxy* o) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).AddHeader();
    }

    internal static void dqy(CPrintXMLControllerProxy* o) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).ClearHeaders();
    }

    internal static int dqz(CPrintXMLControllerProxy* o) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).AddFooter();
    }

    internal static void dra(CPrintXMLControllerProxy* o) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).ClearFooters();
    }

    internal static int drb(CPrintXMLControllerProxy* o) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).AddProblem();
    }

    internal static int drc(CPrintXMLControllerProxy* o) {
        return (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).AddBreak();
    }

    /// <summary>
    /// Only ClearProblems is invoked here; headers and footers are cleared through dqy and dra.
    /// </summary>
    internal static void dre(CPrintXMLControllerProxy* o) {
        (
        (PrintController) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).ClearProblems();
    }
    #endregion

    #region CProblemInfo.cpp
    /// <summary>
    /// Assigns every field of record r to record o in offset order and returns o, so assignments
    /// can chain. Ints and the flag byte are copied directly; each string slot goes through etx
    /// with the destination first and the source second, the same order the single-field setters
    /// use. Offset 0 is never touched, so whatever o holds there stays as it was.
    /// </summary>
    internal static CProblemInfoProxy* drg(
        CProblemInfoProxy* o, 
        CProblemInfoProxy* r) {
        {
            // Offset 4 holds the file type as a 32-bit enum value.
            int* pM_problemFileType =  (Int32*) ((sbyte*) o + 4);
            int* pr_problemFileType =  (Int32*) ((sbyte*) r + 4);
            *pM_problemFileType = *pr_problemFileType;
        }
        {
            CStringW* pM_title = (CStringW*) 
                ((sbyte*) o + 8);
            CStringW* pr_title = (CStringW*) 
                ((sbyte*) r + 8);
            etx(pM_title, pr_title);
        }
        {
            CStringW* pM_titleHeader = (CStringW*) 
                ((sbyte*) o + 12);
            CStringW* pr_titleHeader = (CStringW*) 
                ((sbyte*) r + 12);
            etx(pM_titleHeader, pr_titleHeader);
        }
        {
            CStringW* pM_idxBasePath = (CStringW*) 
                ((sbyte*) o + 16);
            CStringW* pr_idxBasePath = (CStringW*) 
                ((sbyte*) r + 16);
            etx(pM_idxBasePath, pr_idxBasePath);
        }
        {
            CStringW* pM_pathName = (CStringW*) 
                ((sbyte*) o + 20);
            CStringW* pr_pathName = (CStringW*) 
                ((sbyte*) r + 20);
            etx(pM_pathName, pr_pathName);
        }
        {
            CStringW* pM_path = (CStringW*) 
                ((sbyte*) o + 24);
            CStringW* pr_path = (CStringW*) 
                ((sbyte*) r + 24);
            etx(pM_path, pr_path);
        }
        {
            CStringW* pM_fileName = (CStringW*) 
                ((sbyte*) o + 28);
            CStringW* pr_fileName = (CStringW*) 
                ((sbyte*) r + 28);
            etx(pM_fileName, pr_fileName);
        }
        {
            // The old index at offset 32 is a plain int; drj resets it to -1.
            int* pM_oldIndex =  (Int32*) ((sbyte*) o + 32);
            int* pr_oldIndex =  (Int32*) ((sbyte*) r + 32);
            *pM_oldIndex = *pr_oldIndex;
        }
        {
            CStringW* pM_originalSource = (CStringW*) 
                ((sbyte*) o + 36);
            CStringW* pr_originalSource = (CStringW*) 
                ((sbyte*) r + 36);
            etx(pM_originalSource, pr_originalSource);
        }
        {
            CStringW* pM_informationXmlData = (CStringW*) 
                ((sbyte*) o + 40);
            CStringW* pr_informationXmlData = (CStringW*) 
                ((sbyte*) r + 40);
            etx(pM_informationXmlData, pr_informationXmlData);
        }
        {
            CStringW* pM_author = (CStringW*) 
                ((sbyte*) o + 44);
            CStringW* pr_author = (CStringW*) 
                ((sbyte*) r + 44);
            etx(pM_author, pr_author);
        }
        {
            CStringW* pM_originalAuthor = (CStringW*) 
                ((sbyte*) o + 48);
            CStringW* pr_originalAuthor = (CStringW*) 
                ((sbyte*) r + 48);
            etx(pM_originalAuthor, pr_originalAuthor);
        }
        {
            // Offset 52 holds the similar-search status enum as an int, and the one-byte flag at
            // 56 is copied right after it.
            int* pM_similarSearchStatus =  
                (Int32*) ((sbyte*) o + 52);
            int* pr_similarSearchStatus =  
                (Int32*) ((sbyte*) r + 52);
            *pM_similarSearchStatus = *pr_similarSearchStatus;
        }
        *(bool*) ((sbyte*) o + 56) = 
            *(bool*) ((sbyte*) r + 56);

        return o;
    }

    /// <summary>
    /// Puts a record into its reset state: file type unknown, old index -1, search status
    /// Unregister and the flag byte at 56 cleared. eus is applied to the string slots at offsets 8,
    /// 12, 16, 20, 28 and 40; the slots at 24, 36, 44 and 48 are left as they are.
    /// </summary>
    internal static void drj(CProblemInfoProxy* o) {
        *(int*) ((sbyte*) o + 4) = 
            (int) CProblemInfoProxy.tagProblemFileType.ProblemFileType_unknown;
        eus((CSimpleStringW*) ((sbyte*) o + 8));
        eus((CSimpleStringW*) ((sbyte*) o + 12));
        eus((CSimpleStringW*) ((sbyte*) o + 16));
        eus((CSimpleStringW*) ((sbyte*) o + 20));
        eus((CSimpleStringW*) ((sbyte*) o + 28));
        *(int*) ((sbyte*) o + 32) = -1;
        eus((CSimpleStringW*) ((sbyte*) o + 40));
        *(int*) ((sbyte*) o + 52) = 
            (int) CProblemInfoProxy.tagSimilarProblemSearchStatus.Unregister;
        *(sbyte*) ((sbyte*) o + 56) = 0;
    }

    /// <summary>
    /// Reads the int at offset 4 and casts it to the enum, so any stored integer comes back, even
    /// one outside the named values.
    /// </summary>
    internal static CProblemInfoProxy.tagProblemFileType drk(
        CProblemInfoProxy* o) {
        return (CProblemInfoProxy.tagProblemFileType)
            (*(Int32*) ((sbyte*) o + 4));
    }

    internal static void drl(CProblemInfoProxy* o, 
        CProblemInfoProxy.tagProblemFileType problemFileType) {
        *(Int32*) ((sbyte*) o + 4) = (Int32) (problemFileType);
    }

    /// <summary>
    /// Returns a pointer into the record rather than a copy, so the caller sees later changes, and
    /// writing through it changes the record; it is valid only as long as o is.
    /// </summary>
    internal static CStringW* drm(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 8);
    }

    /// <summary>
    /// Setters like this one hand the slot and the new value to etx, keeping the
    /// destination-then-source order used in drg.
    /// </summary>
    internal static void drn(CProblemInfoProxy* o, CStringW* title) {
        {
            CStringW* p_title = (CStringW*) 
                ((sbyte*) o + 8);
            etx(p_title, title);
        }
    }

    internal static CStringW* dro(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 12);
    }

    internal static void drp(CProblemInfoProxy* o, 
        CStringW* titleHeader) {
        {
            CStringW* p_titleHeader = (CStringW*)
                ((sbyte*) o + 12);
            etx(p_titleHeader, titleHeader);
        }
    }

    internal static CStringW* drq(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 16);
    }

    internal static void drr(CProblemInfoProxy* o, 
        CStringW* idxBasePath) {
        {
            CStringW* p_idxBasePath = (CStringW*)
                ((sbyte*) o + 16);
            etx(p_idxBasePath, idxBasePath);
        }
    }

    internal static CStringW* drs(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 20);
    }

    internal static void drt(CProblemInfoProxy* o, CStringW* pathName) {
        {
            CStringW* p_pathName = (CStringW*)
                ((sbyte*) o + 20);
            etx(p_pathName, pathName);
        }
    }

    internal static CStringW* dru(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 24);
    }

    internal static void drv(CProblemInfoProxy* o, CStringW* path) {
        {
            CStringW* p_path = (CStringW*)
                ((sbyte*) o + 24);
            etx(p_path, path);
        }
    }

    internal static CStringW* drw(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 28);
    }

    internal static void drx(CProblemInfoProxy* o, 
        CStringW* fileName) {
        {
            CStringW* p_fileName = (CStringW*)
                ((sbyte*) o + 28);
            etx(p_fileName, fileName);
        }
    }

    /// <summary>
    /// oldIndex is -1 after drj; otherwise it is whatever drz or drg last stored.
    /// </summary>
    internal static int dry(CProblemInfoProxy* o) {
        return *(Int32*) ((sbyte*) o + 32);
    }

    internal static void drz(CProblemInfoProxy* o, int oldIndex) {
        *(Int32*) ((sbyte*) o + 32) = oldIndex;
    }

    internal static CStringW* dsa(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 36);
    }

    internal static void dsb(CProblemInfoProxy* o,
        CStringW* originalSource) {
        {
            CStringW* p_originalSource = (CStringW*)
                ((sbyte*) o + 36);
            etx(p_originalSource, originalSource);
        }
    }

    internal static CStringW* dsc(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 40);
    }

    /// <summary>
    /// Writes offset 40, the slot that drg copies as informationXmlData and dsc returns; the local
    /// variable's name does not change the target.
    /// </summary>
    internal static void dsd(CProblemInfoProxy* o,
        CStringW* informationXmlData) {
        {
            CStringW* p_titleHeader = (CStringW*)
                ((sbyte*) o + 40);
            etx(p_titleHeader, informationXmlData);
        }
    }

    internal static CStringW* dse(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 44);
    }

    internal static void dsf(CProblemInfoProxy* o,
        CStringW* author) {
        {
            CStringW* p_author = (CStringW*)
                ((sbyte*) o + 44);
            etx(p_author, author);
        }
    }

    internal static CStringW* dsg(CProblemInfoProxy* o) {
        return (CStringW*) ((sbyte*) o + 48);
    }

    internal static void dsh(CProblemInfoProxy* o,
        CStringW* originalAuthor) {
        {
            CStringW* p_originalAuthor = (CStringW*)
                ((sbyte*) o + 48);
            etx(p_originalAuthor, originalAuthor);
        }
    }

    /// <summary>
    /// Reads offset 52 as the status enum; after drj this is Unregister.
    /// </summary>
    internal static CProblemInfoProxy.tagSimilarProblemSearchStatus 
        dsi(CProblemInfoProxy* o) {
        return (CProblemInfoProxy.tagSimilarProblemSearchStatus)
            (*(Int32*) ((sbyte*) o + 52));
    }

    internal static void dsj(CProblemInfoProxy* o, 
        CProblemInfoProxy.tagSimilarProblemSearchStatus 
            similarSearchStatus) {
        *(Int32*) ((sbyte*) o + 52) = (Int32) (similarSearchStatus);
    }

    /// <summary>
    /// The byte at 56 is read as a bool; drj clears it to 0, so a reset record reports false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dsk(CProblemInfoProxy* o) {
        return *(bool*) ((sbyte*) o + 56);
    }

    internal static void dsl(CProblemInfoProxy* o, 
        [MarshalAs(UnmanagedType.U1)] bool isEmpty) {
        *(bool*) ((sbyte*) o + 56) = isEmpty;
    }
    #endregion

    #region CProblemReader.cpp
    /// <summary>
    /// Assignment for the reader proxy: the whole work is delegated to ddu on the common
    /// managed-object proxy base, and o is returned for chaining.
    /// </summary>
    internal static CProblemReaderProxy* dsn(
        CProblemReaderProxy* o, CProblemReaderProxy* r) {
        ddu(
            (CManagedObjectProxy*) o, (CManagedObjectProxy*) r);
        return o;
    }

    /// <summary>
    /// Builds a managed string with bgs, given etr's result and ets's result cast to uint, then
    /// stores it in IdxBasePath; the same conversion feeds PathName, FileName and
    /// ExtractDataDirectory below.
    /// </summary>
    internal static void dsr(
        CProblemReaderProxy* o, CStringW* idxBasePath) {
        string idxBasePathString = bgs(
            etr((CSimpleStringW*) idxBasePath),
            (uint) ets((CSimpleStringW*) idxBasePath));
        (
        (ProblemReader) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).IdxBasePath = idxBasePathString;
    }

    internal static void dst(CProblemReaderProxy* o, CStringW* pathName) {
        string pathNameString = bgs(
            etr((CSimpleStringW*) pathName),
            (uint) ets((CSimpleStringW*) pathName));
        (
        (ProblemReader) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).PathName = pathNameString;
    }

    internal static void dsv(CProblemReaderProxy* o, CStringW* fileName) {
        string fileNameString = bgs(
            etr((CSimpleStringW*) fileName),
            (uint) ets((CSimpleStringW*) fileName));
        (
        (ProblemReader) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).FileName = fileNameString;
    }

    /// <summary>
    /// The parameter spelling differs, but the value is stored in the ExtractDataDirectory property
    /// named below.
    /// </summary>
    internal static void dsx(CProblemReaderProxy* o, 
        CStringW* extractDataDirictory) {
        string extractDataDirectoryString = bgs(
            etr((CSimpleStringW*) extractDataDirictory),
            (uint) ets((CSimpleStringW*) extractDataDirictory));
        (
        (ProblemReader) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).ExtractDataDirectory = extractDataDirectoryString;
    }

    /// <summary>
    /// Reads IsZipIdx from the managed reader and returns it as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dta(CProblemReaderProxy* o) {
        return (
        (ProblemReader) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).IsZipIdx;
    }

    internal static void dtb(CProblemReaderProxy* o) {
        (
        (ProblemReader) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).Extract();
    }

    internal static void dtc(CProblemReaderProxy* o) {
        (
        (ProblemReader) bjs((ManagedObjectRoot*) ((sbyte*) o + 4))
        ).DeleteExtractedFiles();
    }
    #endregion

    #region CRelativeFrequencyData.cpp
    /// <summary>
    /// Exposes FlgInputRelativeFrequency as a one-byte bool, read and written on the object
    /// resolved from offset 4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dte(CRelativeFrequencyDataProxy* o) {
        return (
        (RelativeFrequencyData) bjs((ManagedObjectRoot*) 
            ((sbyte*) o + 4))
        ).FlgInputRelativeFrequency;
    }

    internal static void dtf(CRelativeFrequencyDataProxy* o, 
        [MarshalAs(UnmanagedType.U1)] bool flgInputRelativeFrequency) {
        (
        (RelativeFrequencyData) bjs((ManagedObjectRoot*) 
            ((sbyte*) o + 4))
        ).FlgInputRelativeFrequency = flgInputRelativeFrequency;
    }
    #endregion

    #region From vector
    /// <summary>
    /// Appends a copy of *_Val to the vector of vectors. Offset 4 is the next free slot and offset
    /// 8 the capacity end; when they are equal, dtn(o, 1) runs before anything is written. dub is
    /// then called with the slot read from offset 4 after that step and with the source, and offset
    /// 4 advances by 16, the size of one element.
    /// </summary>
    internal static void dti(DoubleVectorVector* o, 
        DoubleVector* _Val) {
        void *entity = null;
        DoubleVector* entity2 = null;

        Int32 end = *(Int32*) ((byte*) o + 4);
        // _Val lies inside the live range when first <= _Val < last, with the local end holding
        // last. The storage may be replaced, so the element's index is saved first: with first
        // 0x1000 and _Val 0x1020 the index is 0x20 >> 4 = 2.
        if (!((uint) _Val >= (uint) end) &&
            !((uint) (*(Int32*) o) > (uint) _Val)) {
            // The value lies inside this vector, so keep its index across reallocation
            Int32 first = 
                ((Int32) _Val - *(Int32*) o) >> 4;

            if (end == *(Int32*) ((byte*) o + 8)) {
                // Need to reallocate
                dtn(o, 1u);
            }

            // The source address is rebuilt from the saved index and the current first; in the
            // example, if first became 0x2000, the copy now reads from 0x2020.
            DoubleVector* thisFirst = (
                DoubleVector*) 
                    (first * 16 + *(Int32*) o);
            
            // The slot is read again instead of reusing end, because dtn may have replaced the
            // buffer.
            entity = 
                (void*) *(Int32*) ((byte*) o + 4);
            entity2 =
                (DoubleVector*) entity;

            // If dub throws, constructed stays false and the finally block hands the slot to
            // delete before the exception continues; the increment of offset 4 below is then never
            // reached.
            bool constructed = false;
            try {
                if (entity2 != null) {
                    dub(entity2, thisFirst);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*) entity2, entity);
                }
            }

        } else {
            // _Val is outside this vector, so replacing the buffer cannot move it and its address
            // is used directly.
            if (end == *(Int32*) ((byte*) o + 8)) {
                // Need to reallocate
                dtn(o, 1u);
            }

            entity = 
                (void*) *(Int32*) ((byte*) o + 4);
            entity2 = 
                (DoubleVector*) entity;

            bool constructed = false;
            try {
                if (entity2 != null) {
                    dub(entity2, _Val);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*) entity2, entity);
                }
            }
        } // else

        (*(Int32*) ((byte*) o + 4)) += 16;
    }

    /// <summary>
    /// Releases the double buffer: when first is non-zero, euc is called on the container base and
    /// the buffer is deleted; then all three words are zeroed, so a second call finds first 0 and
    /// only zeros them again.
    /// </summary>
    internal static void dtj(DoubleVector* o) {
        if (*(Int32*) o != 0) {
            euc((std._Container_base0*) o);
            delete((void*) *(Int32*) o);
        }

        *(Int32*) o = 0;
        *(Int32*) ((byte*) o + 4) = 0;
        *(Int32*) ((byte*) o + 8) = 0;
    }

    /// <summary>
    /// Same append as dti, for a vector of doubles: elements are 8 bytes, the index shift is 3 and
    /// dto takes dtn's place. Example: first 0x400 and _Val 0x418 give index 3, read back after dto
    /// as first + 24.
    /// </summary>
    internal static void dtk(DoubleVector* o, double* _Val) {
        void* entity = null;
        double* entity2 = null;

        Int32 end = *(Int32*) ((byte*) o + 4);
        if (!((uint) _Val >= (uint) end) &&
            !((uint) (*(Int32*) o) > (uint) _Val)) {
            // The value lies inside this vector, so keep its index across reallocation
            Int32 first = 
                ((Int32) _Val - *(Int32*) o) >> 3;

            if (end == *(Int32*) ((byte*) o + 8)) {
                // Need to reallocate
                dto(o, 1u);
            }

            double* thisFirst = (
                double*) (
                    first * 8 + *(Int32*) o);

            // Read again after dto, so the write lands in the current buffer.
            entity = (void*) *(Int32*) ((byte*) o + 4);
            entity2 = (double*) entity;

            bool constructed = false;
            try {
                if (entity2 != null) {
                    (*entity2) = 
                        *thisFirst;
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*) entity2, entity);
                }
            }
        } else {
            if (end == *(Int32*) ((byte*) o + 8)) {
                // Need to reallocate
                dto(o, 1u);
            }

            entity = (void*) *(Int32*) ((byte*) o + 4);
            entity2 = (double*) entity;

            bool constructed = false;
            try {
                if (entity2 != null) {
                    (*entity2) = *_Val;
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*) entity2, entity);
                }
            }
        } // else

        (*(Int32*) ((byte*) o + 4)) += 8;
    }
    #endregion

    #region From vector

    /// <summary>
    /// Iterator inequality: only the first 32-bit word, the position, is compared, and the result
    /// is true when the two differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dtl(ConstIterator* o, ConstIterator* _Right) {
        return (*(Int32*) o == *(Int32*) _Right) ? false : true;
    }
    
    /// <summary>
    /// Same release as dtj; the vector ends with all three words zero whether or not it held a
    /// buffer.
    /// </summary>
    internal static void dtp(DoubleVector* o) {
        if (*(Int32*) o != 0) {
            euc((std._Container_base0*) o);
            delete((void*) *(Int32*) o);
        }

        *(Int32*) o = 0;
        *(Int32*) ((byte*) o + 4) = 0;
        *(Int32*) ((byte*) o + 8) = 0;
    }

    /// <summary>
    /// Destroys each vector in [_First, _Last) in place, stepping 16 bytes, and leaves each one
    /// with zeroed words. o is not read or changed, so the outer vector's last word stays where it
    /// was. An empty range does nothing.
    /// </summary>
    internal static void dtr(DoubleVectorVector* o, 
        DoubleVector* _First, DoubleVector* _Last) {
        DoubleVector* _Pnext = _First;

        if (_First != _Last) {
            for (; _Pnext != _Last; ) {
                if (*(Int32*) _Pnext != 0) {
                    euc((std._Container_base0*) _Pnext);
                    delete((void*) *(Int32*) _Pnext);
                }

                // null filling
                *(Int32*) _Pnext = 0;
                *(Int32*) ((byte*) _Pnext + 4) = 0;
                *(Int32*) ((byte*) _Pnext + 8) = 0;

                _Pnext = (DoubleVector*) ((byte*) _Pnext + 16);
            }
        }
    }
    #endregion

    #region From allocator
    /// <summary>
    /// Only _Ptr reaches delete; o and the count do not affect the result.
    /// </summary>
    internal static void dtt(DoubleAllocator* o, double* _Ptr, 
        uint __unnamed001) {
        delete((void*) _Ptr);
    }

    internal static void dtu(DoubleVectorAllocator* o,
        DoubleVector* _Ptr, uint __unnamed001) {
        delete((void*) _Ptr);
    }

    /// <summary>
    /// Copies one double from _Src into _Pdest; a null _Pdest skips the write, and the finally
    /// block deletes the slot only if the copy did not finish.
    /// </summary>
    internal static void dtv(DoubleAllocator* _Alval, double* _Pdest,
        double* _Src) {
        double* entity = _Pdest;
        bool constructed = false;
        try {
            if (_Pdest != null) {
                *_Pdest = *_Src;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*) entity, (void*) _Pdest);
            }
        }
    }
    #endregion

    #region From algorithm
    /// <summary>
    /// Forwards the range and destination to duf, together with the allocator at offset 12 of o, 0
    /// and a nonscalar pointer tag, and returns duf's pointer unchanged.
    /// </summary>
    internal static DoubleVector* dtw(DoubleVectorVector* o, 
        DoubleVector* _First, DoubleVector* _Last, DoubleVector* _Ptr) {
        std._Nonscalar_ptr_iterator_tag tag = 
            new std._Nonscalar_ptr_iterator_tag();
        return duf(_First, _Last, _Ptr,
            (DoubleVectorAllocator*) ((byte*) o + 12), 0, 
            tag);
    }

    /// <summary>
    /// Copies the doubles of [_First, _Last) to _Ptr with memmove, which handles overlapping
    /// ranges, and returns one past the last double written. Example: _First 0x100 and _Last 0x118
    /// give 24 bytes, 24 / 8 * 8 = 24, so three doubles move and the result is _Ptr + 24. An empty
    /// range copies nothing and returns _Ptr.
    /// </summary>
    internal static double* dtx(DoubleVector* o, 
        double* _First, double* _Last, double* _Ptr) {
        uint count = (uint) (
            (Int32) ((Int32) _Last - (Int32) _First) / 8 * 8);

        void *dst = (void*) _Ptr;
        void *src = (void*) _First;

        // memmove returns its destination, so adding count gives the end of the copied block.
        return (double*) (
            (Int32) memmove(dst, src, count) + (Int32) count);
    }

    /// <summary>
    /// Moves each vector of [_First, _Last) into consecutive slots starting at _Dest, stepping both
    /// by 16 bytes. Because it walks forward, a destination at or below the source works: _First at
    /// element 2, _Last at 5 and _Dest at 1 move elements 2, 3 and 4 into slots 1, 2 and 3, return
    /// slot 4 and leave element 4 with zeroed words.
    /// </summary>
    internal static DoubleVector* dua(DoubleVector* _First, 
        DoubleVector* _Last, DoubleVector* _Dest,
        std._Nonscalar_ptr_iterator_tag __unnamed003) {
        if (_First != _Last) {
            DoubleVector* _Pnext = _First;

            for (; _Pnext != _Last; ) {

                // A slot moved onto itself is skipped, so that element keeps its buffer instead of
                // being released.
                if (_Dest != _Pnext) {
                    // Release the previous content of the destination
                    if (*(Int32*) _Dest != 0) {
                        euc((std._Container_base0*) _Dest);
                        delete((void*) *(Int32*) _Dest);
                    }
                    
                    // null filling
                    *(Int32*) _Dest = 0;
                    *(Int32*) ((byte*) _Dest + 4) = 0;
                    *(Int32*) ((byte*) _Dest + 8) = 0;

                    // euh is called on the two container bases after the destination has been
                    // emptied and before its words are taken over.
                    euh((std._Container_base0*) _Dest,
                        (std._Container_base0*) _Pnext);

                    // Take over the source storage
                    *(Int32*) _Dest =
                        *(Int32*) _Pnext;
                    *(Int32*) ((byte*) _Dest + 4) =
                        *(Int32*) ((byte*) _Pnext + 4);
                    *(Int32*) ((byte*) _Dest + 8) =
                        *(Int32*) ((byte*) _Pnext + 8);

                    *(Int32*) _Pnext = 0;
                    *(Int32*) ((byte*) _Pnext + 4) = 0;
                    *(Int32*) ((byte*) _Pnext + 8) = 0;
                } // if (_Dest != _Pnext)

                // After the take-over the source words are zero, so the moved-from vector owns
                // nothing and a later dtr on it deletes nothing.
                _Dest = (DoubleVector*) ((byte*) _Dest + 16);
                _Pnext = (DoubleVector*) ((byte*) _Pnext + 16);
            } // for (; _Pnext != _Last; )
        }

        // _Dest now points just past the last slot written; for an empty range it is the original
        // _Dest.
        return _Dest;
    }
    #endregion

}
