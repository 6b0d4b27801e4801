/*
 * Stand-in for the native share plug-in: prints the text that would go to the phone's share sheet.
 */
using System;

public class GeneralSharing
{
    private static GeneralSharing _instance;

    public static GeneralSharing GetInstance() => _instance ??= new GeneralSharing();

    public void OnShareTextWithImage(string text) => Console.WriteLine("share: " + text);
}
