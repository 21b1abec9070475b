namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Names the assembly that holds the Buttons resource set (Buttons.resx).
    /// </summary>
    internal class Buttons
    {
    }
}
