/*
 * Runs the entry point of the assembly named Program with the console redirected, then checks its
 * first six output lines, line by line, against fixed text.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace TEST
{
    public class ProgramTests
    {
        [Fact]
        public void RunEncryptsAndDecryptsThePayload()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // One empty input line gives any console read by the program input to consume.
            Console.SetIn(new StringReader("\n"));

            // The target is null because an entry point is static, and the empty string array is
            // passed as its single args argument.
            Assembly.Load("Program").EntryPoint.Invoke(null, new object[] { new string[0] });

            var lines = output.ToString().Split(Environment.NewLine);
            Assert.Equal("Original Text: {\"accountId\":\"accountTest\",\"errorCode\":0}", lines[0]);
            Assert.Equal("iv 'AAAAAAAAAAAAAAAAAAAAAA=='", lines[1]);
            Assert.Equal("key 'AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA='", lines[2]);
            Assert.Equal("Encrypted Text1: gKOg7J4Tr6cxYnQnZCc5mCnl5wMvZS3+M1hY8lwEj7ZO1b/ZmBru7CWizPrgD8Iv", lines[3]);
            // The expected text differs from the previous line only in '+' and '/' becoming
            // lowercase %2b and %2f.
            Assert.Equal("UrlEncode Text: gKOg7J4Tr6cxYnQnZCc5mCnl5wMvZS3%2bM1hY8lwEj7ZO1b%2fZmBru7CWizPrgD8Iv", lines[4]);
            Assert.Equal("Decrypted Text: {\"accountId\":\"accountTest\",\"errorCode\":0}", lines[5]);
        }
    }
}
