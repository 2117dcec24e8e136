/*
 * Base for problem entries that keeps the tag name given by each subclass, such as Problem.
 */
namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement
{
    /// <summary>
    /// 問題情報のビューモデル要素のXML
    /// </summary>
    public abstract class ProblemBase : XMLElement
    {
        public string Tag = null;

        public ProblemBase(string tag) : base()
        {
            this.Tag = tag;
        }
    }
}
