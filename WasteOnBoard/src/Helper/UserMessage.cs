namespace WasteOnBoard.Helper
{
    /// <summary>
    /// A message for the driver, handed round through KocAgentMessager.
    /// </summary>
    public class UserMessage
    {
        public string Subject { get; set; }
        public string Message { get; set; }
    }
}
