using System;

namespace Dorlania.CYTETEC.Presentation.Common.JS
{
    /// <summary>
    /// 汎用性のあるResourceを定義するクラス
    /// </summary>
    public static class ConstMembers
    {
        /// <summary>
        /// Cursorの名前を定義するクラス
        /// </summary>
        public struct Cursor
        {
            /// <summary>ズーム（拡大）用カーソル名</summary>
            public const string ZoomIn = "zoomin.cur";
            /// <summary>ズーム（縮小）用カーソル名</summary>
            public const string ZoomOut = "zoomout.cur";
            /// <summary>手形描画モード用カーソル名</summary>
            public const string Hand = "hand.cur";
            /// <summary>ボールペン描画モード用カーソル名</summary>
            public const string Pen = "pen.cur";
            /// <summary>マーカー描画モード用カーソル名</summary>
            public const string Marker = "marker.cur";
            /// <summary>消しゴム押し型描画モード用カーソル名</summary>
            public const string Eraser = "eraser.cur";
            /// <summary>遮蔽描画削除モード用カーソル名</summary>
            public const string BlindEraser = "blinderaser.cur";
        }

        /// <summary>
        /// パスを定義するクラス
        /// </summary>
        public struct Path
        {
            /// <summary>共通スクリプトファイルの相対パス</summary>
            public const string CommonJSFile = "common.min.js";
            /// <summary>JavasScript保存フォルダ</summary>
            public const string JSFolder = "HTMLResources";
            /// <summary>カーソル保存フォルダ</summary>
            public const string CursorFolder = @"cur";
            /// <summary>JQuery用JavaScript相対配置パス</summary>
            public const string JQueryFile = @"lib\jquery-2.1.3.min.js";
            /// <summary>表示コンテンツスクリプト</summary>
            public const string PrepareFile = "prepare.min.js";
            /// <summary>FabricJSファイル</summary>
            public const string FabricFile = @"lib\fabric.js";
            /// <summary>Json保存用拡張子</summary>
            public const string JsonExtension = ".dat";
            /// <summary>Slideshow画面スクリプトファイル名</summary>
            public const string SlideshowFile = "slideshow.html";
            /// <summary>フラッシュカード設定ファイル名</summary>
            public const string FlashCardFile = "flashcard.html";
            /// <summary>文書閲覧設定ファイル名</summary>
            public const string TextViewFile = "textview.html";
        }

        /// <summary>スクリプトメソッド名を定義するクラス</summary>
        public struct ScriptName
        {
            //------準備・ズーム・パン系-------//
            /// <summary>準備用：データ読込メソッド(Init)</summary>
            public const string PrepareData = "dorlania.common.PrepareData";
            /// <summary>ズーム・パン：既定モードへ移行(InitZoom)</summary>
            public const string ZoomDefault = "dorlania.view.ZoomDefault";
            /// <summary>ズーム系：拡大モードへ移行(ZoomIn)</summary>
            public const string ZoomIn = "dorlania.view.ZoomIn";
            /// <summary>ズーム系：縮小モードへ移行(ZoomOut)</summary>
            public const string ZoomOut = "dorlania.view.ZoomOut";
            /// <summary>ズーム系：指定領域を起点に拡大(ZoomInPart)</summary>
            public const string ZoomInPart = "dorlania.view.ZoomInPart";
            /// <summary>ズーム系：ズームモードを終了(ExitZoomMode)</summary>
            public const string ExitZoomMode = "dorlania.view.ExitZoomMode";
            /// <summary>パン系：パンモードへ移行(GrabMode)</summary>
            public const string GrabMode = "dorlania.view.GrabMode";
            /// <summary>画像反転</summary>
            public const string Invert = "dorlania.view.Invert";
            //------描画系------//
            /// <summary>ペンモードの設定(SetPenMode)</summary>
            public const string SetPenMode = "dorlania.draw.SetPenMode";
            /// <summary>太さの設定(SetPenWidth)</summary>
            public const string SetPenWidth = "dorlania.draw.SetPenWidth";
            /// <summary>色の設定(SetPenColor)</summary>
            public const string SetPenColor = "dorlania.draw.SetPenColor";
            /// <summary>スタンプモードの設定(ChangeStampMode)</summary>
            public const string ChangeStampMode = "dorlania.draw.ChangeStampMode";
            /// <summary>遮蔽描画モード変更(ChangeBlindMode)</summary>
            public const string ChangeBlindMode = "dorlania.draw.ChangeBlindMode";
            /// <summary>削除モードの設定(ChangeDeleteMode)</summary>
            public const string ChangeDeleteMode = "dorlania.draw.ChangeDeleteMode";
            /// <summary>すべての描画を削除(ClearAllDraw)</summary>
            public const string ClearAllDraw = "dorlania.draw.ClearAllDraw";
            /// <summary>遮蔽描画削除モード変更(ChangeBlindDeleteMode)</summary>
            public const string ChangeBlindDeleteMode = "dorlania.draw.ChangeBlindDeleteMode";
            /// <summary>すべての遮蔽を削除(ClearAllBlind)</summary>
            public const string ClearAllBlind = "dorlania.draw.ClearAllBlind";
            /// <summary>非表示になっている遮蔽を再表示(VisibleAllBlind)</summary>
            public const string VisibleAllBlind = "dorlania.draw.VisibleAllBlind";
            /// <summary>カーソルモードの変更(ChangeCursorMode)</summary>
            public const string ChangeCursorMode = "dorlania.draw.ChangeCursorMode";
            /// <summary>描画可能にする(VisibleCanvas)</summary>
            public const string VisibleCanvas = "dorlania.draw.VisibleCanvas";
            //------設定系-------//
            /// <summary>現在の状態を保存(SaveData)</summary>
            public const string SaveData = "dorlania.setting.SaveData";
            /// <summary>保存情報を復元(RestoreData)</summary>
            public const string RestoreData = "dorlania.setting.RestoreData";
            /// <summary>保存情報を復元(文書閲覧)</summary>
            public const string RestoreDataForTextView = "dorlania.setting.RestoreDataForTextView";
            //------演奏------//
            /// <summary>演奏モードを初期化(Init)</summary>
            public const string InitSlideShow = "dorlania.slideshow.Init";
            /// <summary>再生ボタン実行(OnPlay)</summary>
            public const string OnPlay = "dorlania.slideshow.OnPlay";
            /// <summary>停止ボタン実行(OnStop)</summary>
            public const string OnStop = "dorlania.slideshow.OnStop";
            /// <summary>進むボタン実行(OnNext)</summary>
            public const string OnNext = "dorlania.slideshow.OnNext";
            /// <summary>戻るボタン実行(OnPrev)</summary>
            public const string OnPrev = "dorlania.slideshow.OnPrev";
            /// <summary>進行スピードを変更(OnSpeedChange)</summary>
            public const string OnSpeedChange = "dorlania.slideshow.OnSpeedChange";
            /// <summary>フォントサイズを変更(OnFontSizeChange)</summary>
            public const string OnFontSizeChange = "dorlania.slideshow.OnFontSizeChange";
            /// <summary>屈折進行(OnSpeedUpChange)</summary>
            public const string OnSpeedUp = "dorlania.slideshow.OnSpeedUp";
            /// <summary>対訳表現の字幕タイプを設定(OnAudioTypeChange)</summary>
            public const string SetAudioType = "dorlania.slideshow.SetAudioType";
            /// <summary>対訳表現の単語タイプを設定(OnAudioTypeChange)</summary>
            public const string SetScriptType = "dorlania.slideshow.SetScriptType";
            //------zuintaku------//
            /// <summary>フォントサイズを変更(OnFontSizeChange)</summary>
            public const string OnTextViewFontSizeChange = "dorlania.textview.OnFontSizeChange";
            /// <summary>改行幅を変更(OnLineSpaceChange)</summary>
            public const string OnTextViewLineSpaceChange = "dorlania.textview.OnLineSpaceChange";
            /// <summary>|//表現表示OFF/ON(OnEngDisp)</summary>
            public const string OnTextViewEngDisp = "dorlania.textview.OnEngDisp";
            /// <summary>訳表現表示OFF/ON(OnJpnDisp)</summary>
            public const string OnTextViewJpnDisp = "dorlania.textview.OnJpnDisp";
            /// <summary>読込時の設定を行う(SetTextTettings)</summary>
            public const string SetTextTettings = "dorlania.textview.SetTextTettings";
            /// <summary>表示方法を設定(SetBackViewType)</summary>
            public const string SetBackViewType = "dorlania.textview.SetBackViewType";
            /// <summary>カラータイプを設定(SetColorType)</summary>
            public const string SetColorType = "dorlania.textview.SetColorType";
            //-----フラッシュカード----//
            /// <summary>保存時に動く処理(OnTextChange)</summary>
            public const string SaveFlashCardSetting = "dorlania.flashcard.Save";
        }

        /// <summary>MOTフォルダのThreeEditionの定義を行う</summary>
        public struct TextViewInfoList
        {
            /// <summary>最初からのフォントサイズ</summary>
            public const int DefaultTextSize = 3;
            /// <summary>MinのTextSize</summary>
            public const int MinTextSize = 1;
            /// <summary>MaxのTextSize</summary>
            public const int MaxTextSize = 8;

            /// <summary>最初からの改行幅</summary>
            public const int DefaultTextLeading = 3;
            /// <summary>MinのTextLeading</summary>
            public const int MinTextLeading = 1;
            /// <summary>MaxのTextLeading</summary>
            public const int MaxTextLeading = 8;
        }

        /// <summary>バージョン情報を定義するクラス</summary>
        public struct Version
        {
            /// <summary>JQuery・Webブラウザビルドバージョン</summary>
            public const string JQueryVer = @"2.1.3";
        }
    }
}
