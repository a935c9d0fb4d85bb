// Stand-ins for the outside services the game talks to (app store billing, video ad network, social network): nothing leaves the machine.
using System;

// Stand-in for the app store's billing: every purchase is answered unpaid unless a test sets answersPaid.
public static class Store
{
    public static bool answersPaid;

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Console.WriteLine("Store: purchase " + productId + " -> " + (answersPaid ? "paid" : "not paid"));
        onResult?.Invoke(answersPaid);
    }
}

// Stand-in for the video ad network: no ad is ever ready unless a test sets ready.
public static class VideoAds
{
    public static bool ready;

    public static bool IsReady(string placement) => ready;

    public static void Show(string placement, Action<bool> onFinished)
    {
        Console.WriteLine("VideoAds: " + placement + (ready ? ": ad watched to the end" : ": no ad ready"));
        onFinished?.Invoke(ready);
    }
}

// Stand-in for the social network: never logged in unless a test sets loggedIn; a post is only printed.
public static class SocialNetwork
{
    public static bool loggedIn;

    public static void Post(string text) => Console.WriteLine("SocialNetwork: would post: " + text);
}
