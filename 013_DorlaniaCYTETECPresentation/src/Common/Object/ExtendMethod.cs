/*
 * Extension checks that the window-closing code uses to sort windows. One tests whether a
 * presentation window's exact runtime type is one of three windows that need saving. One tests
 * that a window's exact type is absent from a caller-supplied exclusion list. One compares a
 * window's OpenOwner reference with a given parent.
 */
using System;
using System.Windows;
using System.Collections.Generic;

namespace Dorlania.CYTETEC.Presentation.Common.Object
{
    public static class ExtendMethod
    {
        /// <summary>
        /// セーブを必要とするウィンドウに対して、チェックを行う。(着色ウィンドウ、印刷プレビュー)
        /// </summary>
        public static Boolean CheckSaveWindow(this PresenTemplateWindow presenTmpWindow)
        {

            List<Type> liClosableWindowType = new List<Type>() { 
            typeof(PrinTImageWindow), 
            typeof(OriginalBoardWindow), 
            typeof(TmxImageWindow) };
            bool ret = false;

            foreach (Type type in liClosableWindowType)
            {
                // Exact type equality, so a subclass of a listed window type is not matched and
                // yields false.
                if (presenTmpWindow.GetType() == type)
                {
                    return true;
                }
            }
            return ret;

        }

        /// <summary>
        /// VIewerTemplateWindowが除外対象に含まれない場合、継承先で削除できるよう、ここで削除する
        /// </summary>
        public static Boolean CheckIgnoreWindow(this Window targetWindow, Type[] ignoreType)
        {
            // An empty ignoreType array skips the loop and returns true, so nothing is excluded.
            foreach (Type type in ignoreType)
            {
                if (targetWindow.GetType().Equals(type))
                {
                    return false;
                }
            }
            return true;
        }


        public static Boolean CheckOpenOwner(this PresenTemplateWindow targetWindow, Window parent)
        {
            // Reference comparison, so a null OpenOwner matches only when parent is also null.
            if (targetWindow.OpenOwner == parent)
            {
                return true;
            }
            return false;
        }
    }
}
