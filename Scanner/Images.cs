namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Names the assembly that holds the Images resource set (Images.resx).
    /// </summary>
    internal class Images
    {
    }
}
