namespace CUconfig
{
	/// <summary>
	/// The unit's reply: ACK and NACK are single instances compared by reference; a data frame
	/// gives a new instance holding the text between STX and ETX.
	/// </summary>
	public class Response
	{
		public static readonly Response ACK = new Response();
		public static readonly Response NACK = new Response();

		public string ParsedData { get; set; }
	}
}
