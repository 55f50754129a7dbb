/*
 * Sample entry point that builds a mail message from two text arguments, adds one recipient and
 * one file, shows its dialog, then waits for a console line before exiting.
 */
using System;

namespace PrideRia.Services
{
    public static class TestMapiMessageClass
    {
        static void Main(string[] args)
        {
            MapiMailMessage simpleMessage =
                new MapiMailMessage("This is a Test MapiMailMessage Message with attachment",
                "You can set the message body in the constructor or set the body later.");

            simpleMessage.Recipients.Add("Gitty@example.com");
            simpleMessage.Files.Add("imgdiv.JPG");
            simpleMessage.ShowDialog();
            Console.ReadLine();
        }
    }
}
