/*
 * Defines an abstract task base with callback slots, an error string, an ID, a stop flag and an
 * Exec entry point, plus an abstract searcher that adds sorted string lists, counters and a
 * percent-encoder. Kill only sets the flag, so a subclass's Exec has to check it to stop.
 * enurlencode reads the input one character at a time, keeps ASCII letters and digits, can keep
 * '&' and '=', and turns every other character into "%XX" groups through strHex.
 */
using System;
using System.Collections.Generic;

namespace textgenerator
{
    public abstract class cExecerRun
    {
        public string Error;

        /// <summary>
        /// старт выполнения задачи
        /// </summary>
        public CurrentThread OnStart = null;
        /// <summary>
        /// выполнение задачи
        /// </summary>
        public CurrentThread OnRunning = null;
        /// <summary>
        /// получен частичный результат во время выполнения задачи
        /// </summary>
        public CurrentThread OnTempoResult = null;
        /// <summary>
        /// конец выполнения задчи
        /// </summary>
        public CurrentThread OnEnd = null;
        public int ID = 0;
        /// <summary>
        /// Set by Kill and not reset anywhere here, so a task object that was stopped stays
        /// stopped.
        /// </summary>
        public bool kill = false;

        public abstract void Exec();
        public void Kill()
        {
            kill = true;
        }
    }

    public abstract class cSearcher : cExecerRun
    {

        public SortedList<string, string> Name = null;
        public SortedList<string, string> Href = null;
        public SortedList<string, string> Comment = null;
        public SortedList<string, string> Pos = null;
        public SortedList<string, string> Size = null;
        public SortedList<string, string> Dom = null;
        public SortedList<string, string> Cnt = null;
        public SortedList<string, string> Data1 = null;
        public SortedList<string, string> Data2 = null;
        public SortedList<string, string> Data3 = null;


        public int curCount = 0;
        public int CountSite = 0;
        public int CountAnswer = 0;
        public int curStep = 0;
        public int trans = 0;
        public string Query;
        public string Project;

        public string enurlencode(string buf, bool skipAmp)
        {
            int c;
            int i;
            int len;
            string outstr = "";
            len = buf.Length;
            for (i = 0; i < len; i++)
            {
                // Each character is taken as its integer code, so the range checks below compare
                // code values.
                c = System.Convert.ToChar(buf.Substring(i, 1));
                if (((c >= 48) & (c <= 57)) |       // 0-9
                    ((c >= 65) & (c <= 90)) |       // ABC...XYZ
                    ((c >= 97) & (c <= 122)))       // abc...xyz
                {
                    outstr = outstr + buf.Substring(i, 1);
                }
                else
                {
                    // When skipAmp is true, '&' and '=' stay as they are so the separators of a
                    // query string that is already built survive encoding.
                    if (skipAmp && ((c == '&') | (c == '=')))
                    {
                        outstr = outstr + buf.Substring(i, 1);
                    }
                    else if (c > 255)
                    {
                        // Codes above 255 become two groups, high byte then low byte; for example,
                        // code 1040 gives 1040/256 = 4, so "%04", then 1040 - 1024 = 16, so "%10".
                        outstr = outstr + strHex(c / 256);         // high char
                        outstr = outstr + strHex(c - (c / 256) * 256); // low char
                    }
                    else
                    {
                        outstr = outstr + strHex(c); // хекс код
                    }
                }
            }
            return outstr;
        }
        public string strHex(int c)
        {
            string[] hex_ = {
                "0",
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "A",
                "B",
                "C",
                "D",
                "E",
                "F"
            };
            string outstr = "%";
            // For c from 0 to 255, h is the high nibble and l the low one; for example, a space
            // (32) gives h = 2 and l = 0, so "%20".
            int h = c / 16;

            int l = 0;
            if (h * 16 > c)
            {
                l = c;
                h = 0;
            }
            else
            {
                l = c - h * 16;
            }

            // Both indexes must fall in 0..15, so callers may only pass values from 0 to 255.
            outstr += hex_[h];
            outstr += hex_[l];

            return outstr;
        }
    }
}
