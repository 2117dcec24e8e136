namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HTML5用のブラインド設定(UCBlindと同じ画面、処理はSettingHtml5BlindPageが行う)
    /// </summary>
    public class UCHtml5Blind : UCBlind
    {
    }
}
