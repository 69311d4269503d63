// Stand-in for the app store's billing service (there is no store or payment here): every purchase is answered unpaid.
// Only a test's own call to AnswerPaid may make it answer paid.
public static class AppStore
{
    private static bool paid;

    public static void AnswerPaid(bool answer)
    {
        paid = answer;
    }

    public static bool Purchase(string productId)
    {
        UnityEngine.Debug.Log("[store] Purchase(\"" + productId + "\"): " + (paid ? "paid" : "unpaid"));
        return paid;
    }
}
