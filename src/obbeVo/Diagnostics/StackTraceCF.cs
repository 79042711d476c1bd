/*
 * Splits stack trace text into its non-blank lines, trimmed and with "at " removed, and exposes
 * the entries by position. The parameterless constructor captures the current stack; the string
 * constructor, also used by the implicit conversion from string, parses any text split on
 * Environment.NewLine.
 */
using System;
using System.Linq;

namespace obbeVo.Diagnostics
{
    public class StackTraceCF
    {
        private string[] sa;
        public StackTraceCF()
        {
            string[] sTraces;

            // The stack text comes from System.Diagnostics.StackTrace. Lines are split on the
            // platform's new line, "at " prefixes are removed and blanks are dropped.
            sTraces = new System.Diagnostics.StackTrace().ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            System.Collections.ArrayList tempArray = new System.Collections.ArrayList();

            for (int sIndex = 0; sIndex < sTraces.Count(); sIndex++)
            {
                string tempStr = sTraces[sIndex].Replace("at ", "").Trim();

                if (tempStr != "")
                {
                    tempArray.Add(tempStr);
                }
            }

            sa = new string[tempArray.Count];

            int index = 0;

            foreach (string s in tempArray)
            {
                sa[index++] = s;
            }
        }
        public StackTraceCF(string buffer)
        {
            string[] sTraces = buffer.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            System.Collections.ArrayList tempArray = new System.Collections.ArrayList();

            for (int sIndex = 0; sIndex < sTraces.Count(); sIndex++)
            {
                string tempStr = sTraces[sIndex].Replace("at ", "").Trim();
                if (tempStr != "")
                    tempArray.Add(tempStr);
            }

            sa = new string[tempArray.Count];
            int index = 0;

            foreach (string s in tempArray)  
                sa[index++] = s;  
        }

        public string Current
        {
            // With the parameterless constructor entry 0 is this constructor's own frame, so 1 is
            // the method that created the object, 2 its caller and 3 the next one up; fewer lines
            // throw IndexOutOfRangeException.
            get { return sa[1] ;}
        }
        public string Caller
        {
            get { return  sa[2];}
        }

        public string CallersCaller
        {
            get { return  sa[3];}
        }

        public static implicit operator StackTraceCF(string s)
        {
            return new StackTraceCF(s);
        }

        public static implicit operator string[] (StackTraceCF st) 
        {
            // Returns the internal array itself, so changes made to it show in Current, Caller and
            // CallersCaller.
            return st.sa;
        }
    }
}
