// Stand-in for the Milenor SDK's missing managed part: AbstractCatalog, which turns the int
// "pointer" of a native payment callback into its response string.
// The native stand-in cannot pass a real char* through an int (it would not fit on a 64-bit
// process), so it keeps each response in a table and passes its id; this class reads it back.
using System.Runtime.InteropServices;

public class AbstractCatalog
{
    [DllImport("__Internal", EntryPoint = "_milenor_payment_get_response")]
    private static extern string _milenor_payment_get_response(int responseId);

    /// <summary>
    /// The response of a success or progress callback; null when there is none.
    /// </summary>
    public string OnSuccessResponse(int ptr)
    {
        return ReadResponse(ptr);
    }

    /// <summary>
    /// The message of an error callback; null when there is none.
    /// </summary>
    public string OnErrorResponse(int ptr)
    {
        return ReadResponse(ptr);
    }

    private static string ReadResponse(int responseId)
    {
        if (responseId <= 0)
        {
            return null;
        }
        return _milenor_payment_get_response(responseId);
    }
}
