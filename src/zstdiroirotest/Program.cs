/*
 * Measures Zstandard compression write throughput: six threads each fill a 1 GiB buffer with
 * random bytes and write it into an in-memory compression stream, printing one speed figure once
 * at least a second of timed writing has passed.
 */
using System;
using System.IO;
using System.Threading;
using ZstdSharp;

namespace zstdiroirotest
{
    internal class Program
    {
        static void Main(string[] args)
        {
            for (var i = 0; i < 6; i++)
            {
                new Thread(test).Start();
            }
            Console.ReadLine();
        }
        static void test()
        {
            var stream = new CompressionStream(new MemoryStream(), 3, 0, true);
            long cur_total = 0;
            long last_total = 0;
            DateTime lastTime = DateTime.Now;

            byte[] buffer = new byte[1024 * 1024 * 1024];
            for (int i = 0; i < 1000; i++)
            {
                DateTime fillStart = DateTime.Now;
                new Random().NextBytes(buffer);
                // Shifts the start time forward by the fill duration, so random-byte generation is
                // excluded from the measured interval.
                lastTime += DateTime.Now - fillStart;
                stream.Write(buffer, 0, buffer.Length);

                cur_total += buffer.Length;
                if ((DateTime.Now - lastTime).TotalSeconds >= 1)
                {
                    // For example, 2 GiB written over 2 seconds prints 1024.
                    Console.WriteLine($"Write Speed: {(cur_total - last_total) / (DateTime.Now - lastTime).TotalSeconds / 1024.0 / 1024} MBytes/second");
                    last_total = cur_total;
                    lastTime = DateTime.Now;
                    break;
                }
            }
        }
    }
}
