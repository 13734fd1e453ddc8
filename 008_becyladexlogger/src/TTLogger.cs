/*
 * Appends timestamped text and exception chains to GuiLog.log through one StreamWriter, opened in
 * append mode when the class is first used. Both Log overloads share a counter that forces a flush
 * after more than 100 entries. Flush empties the buffer on demand. EndLog flushes, then closes the
 * writer and the stream, so it belongs after the last Log call.
 */
using System;
using System.IO;
using System.Diagnostics;
namespace be.cyladex.logger
{
    public static class TTLogger
    {
        private static FileStream mStream = new FileStream("GuiLog.log", FileMode.Append);
        private static StreamWriter mWriter = new StreamWriter(mStream);
        /// <summary>
        /// Counts entries since the last flush; the 101st entry takes it to 101, which triggers a
        /// flush and a reset to 0.
        /// </summary>
        private static int teller = 0;
        public static void Log(string text)
        {
            // Any exception from writing is swallowed here so that logging does not interrupt the
            // caller.
            try
            {
                if (Debugger.IsAttached)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + ": " + text);
                }

                mWriter.WriteLine(DateTime.Now.ToShortDateString() + " "+ DateTime.Now.ToLongTimeString() + ": " + text);
                teller++;
                if (teller > 100)
                {
                    mWriter.Flush();
                    teller = 0;
                }
            }
            catch (Exception)
            {
            }
        }
        
        public static void Flush()
        {
            try
            {
               
                mWriter.Flush();
                teller = 0;
            }
            catch (Exception)
            {
            }

        }
        public static void EndLog()
        {
            try
            {
                mWriter.Flush();
                mWriter.Close();
                mStream.Close();
                
            }
            catch (Exception)
            {
            }
        }

        internal static void Log(Exception e)
        {
            mWriter.WriteLine(" ");
            mWriter.WriteLine(" ");

            int i = 0;
            // Walks the InnerException chain, labelling the outermost exception level 0 and each
            // inner one a level higher.
            while (e != null)
            {
                mWriter.WriteLine(" ");
                mWriter.WriteLine(DateTime.Now.ToLongTimeString() + ": START EXCEPTION LVL"+i);
                mWriter.WriteLine(e.Message);
                mWriter.WriteLine(e.StackTrace);
                mWriter.WriteLine(DateTime.Now.ToLongTimeString() + ": STOP EXCEPTION LVL"+i);
                mWriter.WriteLine(" ");

                e = e.InnerException;
                i++;
            }
            mWriter.WriteLine(" ");
            mWriter.WriteLine(" ");
            // The whole chain counts as one entry toward the flush threshold.
            teller++;
            if (teller > 100)
            {
                mWriter.Flush();
                teller = 0;
            }
        }
    }
}
