namespace ObveDex.Mobile.Cad
{
    /// <summary>
    /// An entity drawn as a line, whose pen comes from its own style and width.
    /// </summary>
    public interface ICadLine
    {
        CadEntity.LineStyle GetLineStyle();

        int GetLineWidth();
    }
}
