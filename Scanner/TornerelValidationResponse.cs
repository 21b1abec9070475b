namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// One element of the JSON array that the Tornerel service answers with; Processed is 1 for a
    /// valid ticket.
    /// </summary>
    public class TornerelValidationResponse
    {
        public int Processed { get; set; }
        public string ProcessedDescription { get; set; }
    }
}
