/*
 * Request states run from Wait (0) through Done, followed by two error states.
 */
namespace Communications
{
	public enum RequestStatus
	{
		Wait = 0,
		Initialize,
		Connecting,
		Timeout,
		Done,

		ERROR_UNKNOWN,
		ERROR_FATAL
	}

}
