/*
 * Program, its Statistics, and Comment each parse their JSON once in the constructor and keep it
 * only if it is a top-level object. An array, a scalar, malformed text or null leaves Data null.
 */
using System.Collections.Generic;
using NicoNicoMiniJSON;

// A live program being published; the SDK's JSON is kept as parsed.
public abstract class NicoNicoPublisher
{
	public Program PublishProgram { get; private set; }

	protected NicoNicoPublisher(Program program)
	{
		this.PublishProgram = program;
	}

	public class Program
	{
		public Dictionary<string, object> Data { get; private set; }
		/// <summary>
		/// Settable from outside, unlike Data. The constructor leaves it unset.
		/// </summary>
		public Statistics ProgramStatistics { get; set; }

		public Program(string json)
		{
			this.Data = Json.Deserialize(json) as Dictionary<string, object>;
		}

		public class Statistics
		{
			public Dictionary<string, object> Data { get; private set; }

			public Statistics(string json)
			{
				this.Data = Json.Deserialize(json) as Dictionary<string, object>;
			}
		}
	}

	public class Comment
	{
		public Dictionary<string, object> Data { get; private set; }

		public Comment(string json)
		{
			this.Data = Json.Deserialize(json) as Dictionary<string, object>;
		}
	}
}
