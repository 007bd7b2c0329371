using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;


using System.Text;


namespace LorraVia
{
    /// <summary>
    /// Defines functional units of subsystems
    /// </summary>
    class VariableType
    {
        /// <summary>
        /// Number of addressable bits
        /// </summary>
        public const int ADDRESSSIZE = 32;
        /// <summary>
        /// Mask of the address bits
        /// </summary>
        public const int ADDRESSMASK = 0x0000ffff;

        /// <summary>
        /// Array mask for dimensioning arrays
        /// </summary>
        public const int ARRAYMASK = 0x00800000;
        /// <summary>
        /// Sign mask for determining signed/unsigned
        /// </summary>
        public const int SIGNMASK = 0x00400000;
        /// <summary>
        /// Mask for size and representation determinism
        /// </summary>
        public const int TYPEMASK = 0x000f0000;
        /// <summary>
        /// Mask of index for bit field access
        /// </summary>
        public const int INDEXMASK = 0x00700000;
        /// <summary>
        /// Offset of index from bit position 0
        /// </summary>
        public const int INDEXOFFSET = 20;
        /// <summary>
        /// System type
        /// </summary>
        public const int SYSTYPE = 0x000f0000;
        /// <summary>
        /// Floating point type
        /// </summary>
        public const int FLOATTYPE = 0x00070000;
        /// <summary>
        /// Signed long type
        /// </summary>
        public const int SLONGTYPE = 0x00450000;
        /// <summary>
        /// Unsigned long type
        /// </summary>
        public const int LONGTYPE = 0x00050000;
        /// <summary>
        /// Signed Word type
        /// </summary>
        public const int SWORDTYPE = 0x00430000;
        /// <summary>
        /// Unsigned Word type
        /// </summary>
        public const int WORDTYPE = 0x00030000;
        /// <summary>
        /// Signed Byte type
        /// </summary>
        public const int SBYTETYPE = 0x00410000;
        /// <summary>
        /// Unsigned Byte type
        /// </summary>
        public const int BYTETYPE = 0x00010000;
        /// <summary>
        /// Past usage Nibble type
        /// </summary>
        public const int NIBTYPE = 0x00020000;
        /// <summary>
        /// Bit access only type
        /// </summary>
        public const int BITTYPE = 0x00000000;
    };

   

    #region Number type

    class NumberType
    {
        public const int INTEGER = 0;
        public const int REAL = 1;
    }
    #endregion


    #region Token type


    /// <summary>
    /// VAR through CMDNAME are single bits and can be combined. LABELPTR (143) is not a single bit
    /// and overlaps the VAR, FVAR, CON and FCON bits, so it has to be compared for equality rather
    /// than masked.
    /// </summary>
    class TokenType
    {
        public const int VAR = 1;
        public const int FVAR = 2;
        public const int CON = 4;
        public const int FCON = 8;
        public const int LABEL = 16;
        public const int LABELNAME = 32;
        public const int CMDNAME = 64;
        public const int LABELPTR = 143;

    }
    #endregion

    #region Table Type
    // These are the types of the readable tables
    class TableType
    {
        /// <summary>
        /// Each signed table type is its unsigned one plus 4, so BYTETABLE 128 pairs with
        /// SBYTETABLE 132. FLOATTABLE has no signed form. These values are separate from the Tokens
        /// table codes 16 to 22.
        /// </summary>
        public const int BYTETABLE = 128;

        public const int SBYTETABLE = 132;

        public const int WORDTABLE = 129;

        public const int SWORDTABLE = 133;

        public const int LONGTABLE = 130;

        public const int SLONGTABLE = 134;

        public const int FLOATTABLE = 131;
    }
    #endregion


    #region Modifier

    /** For accessing internal bits and pieces */

    class Modifier
    {
        /// <summary>
        /// The flag bits sit at the top: bit 31 is absolute, bit 30 alias and bit 29 the alias
        /// modifier.
        /// </summary>
        public const uint ABSOLUTETYPE = (0x80000000u);
        public const uint ALIASTYPE = (0x40000000);

        public const uint ALIASMOD = (0x20000000);

        /// <summary>
        /// Part selectors are sequential codes in bits 16 to 21, not separate flags. Two words,
        /// four bytes, eight nibbles and 32 bits give codes 1 to 0x2E. BITn is 0x2E minus n, so
        /// BIT31 is 0x0F. Compare the whole field rather than testing single bits.
        /// </summary>
        public const uint WORD1 = (0x00010000);
        public const uint WORD0 = (0x00020000);
        public const uint BYTE3 = (0x00030000);
        public const uint BYTE2 = (0x00040000);
        public const uint BYTE1 = (0x00050000);
        public const uint BYTE0 = (0x00060000);
        public const uint NIB7 = (0x00070000);
        public const uint NIB6 = (0x00080000);
        public const uint NIB5 = (0x00090000);
        public const uint NIB4 = (0x000a0000);
        public const uint NIB3 = (0x000b0000);
        public const uint NIB2 = (0x000c0000);
        public const uint NIB1 = (0x000d0000);
        public const uint NIB0 = (0x000e0000);
        public const uint BIT31 = (0x000f0000);
        public const uint BIT30 = (0x00100000);
        public const uint BIT29 = (0x00110000);
        public const uint BIT28 = (0x00120000);
        public const uint BIT27 = (0x00130000);
        public const uint BIT26 = (0x00140000);
        public const uint BIT25 = (0x00150000);
        public const uint BIT24 = (0x00160000);
        public const uint BIT23 = (0x00170000);
        public const uint BIT22 = (0x00180000);
        public const uint BIT21 = (0x00190000);
        public const uint BIT20 = (0x001a0000);
        public const uint BIT19 = (0x001b0000);
        public const uint BIT18 = (0x001c0000);
        public const uint BIT17 = (0x001d0000);
        public const uint BIT16 = (0x001e0000);
        public const uint BIT15 = (0x001f0000);
        public const uint BIT14 = (0x00200000);
        public const uint BIT13 = (0x00210000);
        public const uint BIT12 = (0x00220000);
        public const uint BIT11 = (0x00230000);
        public const uint BIT10 = (0x00240000);
        public const uint BIT9 = (0x00250000);
        public const uint BIT8 = (0x00260000);
        public const uint BIT7 = (0x00270000);
        public const uint BIT6 = (0x00280000);
        public const uint BIT5 = (0x00290000);
        public const uint BIT4 = (0x002a0000);
        public const uint BIT3 = (0x002b0000);
        public const uint BIT2 = (0x002c0000);
        public const uint BIT1 = (0x002d0000);
        public const uint BIT0 = (0x002e0000);

    }
    #endregion


    #region Function

    /** Run time opcodes */
    class Functions
    {
        /// <summary>
        /// Opcodes run from 1 to 40 without gaps. The F-prefixed operations, together with TOINT
        /// and TOFLOAT, fill 15 to 34, and the six comparisons take 35 to 40.
        /// </summary>
        public const int ADD = 1;
        public const int SUB = 2;
        public const int MUL = 3;
        public const int DIV = 4;
        public const int MOD = 5;
        public const int EXP = 6;
        public const int SHR = 7;
        public const int SHL = 8;
        public const int AND = 9;
        public const int OR = 10;
        public const int XOR = 11;
        public const int SIN = 12;
        public const int COS = 13;
        public const int SQR = 14;
        public const int FADD = 15;
        public const int FSUB = 16;
        public const int FMUL = 17;
        public const int FDIV = 18;
        public const int FNEG = 19;
        public const int TOINT = 20;
        public const int TOFLOAT = 21;
        public const int FSQRT = 22;
        public const int FSIN = 23;
        public const int FCOS = 24;
        public const int FTAN = 25;
        public const int FASIN = 26;
        public const int FACOS = 27;
        public const int FATAN = 28;
        public const int FSINH = 29;
        public const int FCOSH = 30;
        public const int FTANH = 31;
        public const int FATANH = 32;
        public const int FLN = 33;
        public const int FEXP = 34;
        public const int LESS = 35;
        public const int EQUAL = 36;
        public const int GREAT = 37;
        public const int LESSEQUAL = 38;
        public const int GREATEQUAL = 39;
        public const int NOTEQUAL = 40;
    }
    #endregion


    #region Tokens

    /// <summary>
    /// Token codes use their own numbering. The byte table is 16 here but 128 in TableType, while
    /// _CON shares the value 4 with TokenType.CON.
    /// </summary>
    class Tokens
    {
        public const int _NON = 0; // Empty token for stuffing out the run-time vector table
        public const int _CLRW = 1; // Clear the run-time workspace
       
        public const int _PUSH = 2;
        public const int _VAR = 3; // Write a variable value to the stack
        public const int _CON = 4; // Write a numeric value to the stack
        public const int _LABEL = 5; // Write the address of a program label to the stack
        public const int _ENHLABEL = 6; // Write the address of a named data table to the stack
        public const int _LABELNAME = 7; // Reference the data or code
        public const int _ENHLABELNAME = 8; // Reference the named table for C3 execution 

      // Data literals
    	public	const int _NUM = 9;
        public	const int _BYTE = 10;
        public	const int _WORD = 11;
        public	const int _LONG = 12;
        public	const int _ADDRESS = 13;

      // Data tables (data preceded with type specifier)
     	public	const int _BYTETABLE = 16;
        public	const int _SBYTETABLE = 17;
        public	const int _WORDTABLE = 18;
        public	const int _SWORDTABLE = 19;
        public	const int _LONGTABLE = 20;
        public	const int _SLONGTABLE = 21;
        public	const int _FLOATTABLE = 22;
        public	const int _LABELADDRESS = 24;  //* Label address retrieval
        public	const int _LABELPTR = 25; // Pointer in code
        public    const int _TABLEADDRESS = 26;

      // Debug generation
      public	const int __DEBUG = 27;  
      public	const int __DEBUGGOSUB = 28;
      public	const int __DEBUGRETURN = 29;
      public	const int __DEBUGFOR = 30;
      public	const int __DEBUGNEXT = 31;
      public	const int __DEBUGWHILE = 32;
      public	const int __DEBUGWEND = 33;
      public	const int __DEBUGDO = 34;
      public	const int __DEBUGDOWHILE = 35;
      public	const int __DEBUGREPEAT = 36;
      public	const int __DEBUGUNTIL = 37;

	// Special table handling
public	const int _TABLE = 38;
public	const int _TABLEW = 39;
public	const int _TABLEL = 40;


};
    #endregion


    #region tokenlist

    class tokenlist
    {
        string filename;
        string token;
        double value;
        uint type;
        uint line;
        uint file;
    }

    #endregion


    #region node

    /// <summary>
    /// One word of a script as NodeList.addnode stores it: the token, its literal value and type,
    /// the line and its text, and the file it came from by name and number.
    /// </summary>
    class node
    {
        public string token;
        public double value;
        public uint type;
        public uint line;
        public string text;
        public string filename;
        public uint file;
    }

    #endregion


    #region TokenList

    class TokenList
    {

        private tokenlist m_List;
        private tokenlist m_tList;

        static public uint GetLine()
        {
            return 0; 
        }

        static public uint GetFile()
        {
            return 0; 
        }

        static public string GetFilename()
        {
            return "";
        }

        static public uint GetType()
        {
            return 0; 
        }

        static public double GetValue()
        {
            return 0; 
        }

        static public string GetToken()
        {
            return ""; 
        }


        static public void free()
        {
        }

        static public void add(string str, uint line, uint file, double value, uint type, string filename)
        {
        }

        static public void insert(string str, uint line, uint file, double value, uint type, string filename)
        {
        }


        static public void end()
        {
        }

        static public void begin()
        {
        }

        static public void del()
        {
        }

        static public bool dec()
        {
            return false;
        }

        static public bool inc()
        {
            return false;
        }

        static public bool GetFirstToken()
        {
            return false;
        }

        static public bool GetNextToken(ref string token)
        {
            return false;
        }

        static public void GetNext()
        {
        }

        }
    #endregion

    #region VariableList


    class varlist
    {
      string token;
      uint type;
      uint array;
      uint equ;
      bool sys;
      varlist alias;
      node table;
    }




    #endregion
    #region Label list
    class labellist
    {
      node code;
      string token;
    }
    #endregion

    #region Conversion
    /// <summary>
    /// A and F, X, H, B and D are matched only in uppercase, and every parser here reads the first
    /// character without checking for an empty token.
    /// </summary>
    class Conversion
    {

        /// <summary>
        /// Reads uppercase hex digits from the rightmost one, shifting each by four bits per place:
        /// "1F" is 15 + (1 &lt;&lt; 4) = 31. A lowercase letter or any other character throws
        /// InvalidOperationException. An empty string returns 0.
        /// </summary>
        static public uint hextodec(string digits)
        {
            int i, sum, value;
            int last = digits.Length - 1;

            sum = 0;

            for (i = last; i >= 0; i--)
            {
                if ((digits[i] >= '0') & (digits[i] <= '9'))
                {
                    value = digits[i] - '0';
                    // Eight digits fill the int. In an unchecked context "FFFFFFFF" sums to -1,
                    // and the cast back gives 4294967295.
                    value <<= ((last - i) * 4);
                    sum = sum + value;
                }
                else if ((digits[i] >= 'A') & (digits[i] <= 'F'))
                {
                    value = digits[i] - 'A' + 10;
                    value <<= ((last - i) * 4);
                    sum = sum + value;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Bad Hex digit in constant:{0}\n", digits));
                }
            };
            return ((uint)sum);
        }



        /// <summary>
        /// Same scheme with one bit per place: "101" is 1 + 4 = 5. Any digit other than 0 or 1
        /// throws, and an empty string returns 0.
        /// </summary>
        static public uint bintodec(string digits)
        {
            int i, sum, value;

            int last = digits.Length - 1;

            sum = 0;

            for (i = last; i >= 0; i--)
            {
                if ((digits[i] >= '0') & (digits[i] <= '1'))
                {
                    value = digits[i] - '0';
                    value <<= (last - i);
                    sum += value;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Bad Binary digit in constant: {0}\n", digits));

                }
            };
            return ((uint)sum);

        }



        /// <summary>
        /// Converts a literal token to its value. $1F, 0X1F and 1FH are hex; %101 and 101B are
        /// binary; "A" gives the character code 65; 12, 12D and 1.5 are decimal. Any other token,
        /// such as a name, returns 0. The token must not be empty, since token[0] is read first.
        /// </summary>
        static public double getvalue(string token)
        {

            if (token[0] == '$')
            {
                token = token.Remove(0, 1);
                return (hextodec(token));
            }

            if (token[0] == '0')
                if (token.Length > 1)
                    if (token[1] == 'X')
                    {
                        // This prefix test must stay ahead of the digit branch below. Because a
                        // leading '0' is a digit, "0X1F" would otherwise reach TryParse, which
                        // fails on the X and throws. Only an uppercase X is recognized.
                        token = token.Remove(0, 2);
                        return (hextodec(token));
                    }

            if (token[0] == '%')
            {
                // binary constant
                token = token.Remove(0, 1);
                return (bintodec(token));
            }

            if (token[0] == '"')
            {
                // Only a single character between quotes counts. "AB" and the empty "" fall
                // through and return 0.
                if (token.Length > 2)
                    if (token[2] == '"')

                        // definitely a character
                        return (token[1]);
            }

            if ((token[0] >= '0') & (token[0] <= '9'))
            {
                // A trailing B always means binary here, so "0FB" goes to bintodec and throws. A
                // hex value ending in B needs the H suffix or a prefix.
                if (token[token.Length - 1] == 'H')
                {
                    // a trailing H marks a hex number
                    token = token.Remove(token.Length - 1);
                    return (hextodec(token));
                }
                else if (token[token.Length - 1] == 'B')
                {
                    // a trailing B marks a binary number
                    token = token.Remove(token.Length - 1);
                    return (bintodec(token));
                }
                else
                {
                    if (token[token.Length - 1] == 'D')
                    {
                        token = token.Remove(token.Length - 1);
                    }

                    double temp = 0;
                    // Script constants always use a dot as the decimal point, whatever the
                    // machine's culture, and a malformed decimal throws like a bad digit above.
                    if (!double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out temp))
                        throw new InvalidOperationException(string.Format("Bad Decimal constant: {0}\n", token));

                    return temp;
                }
            }
            return 0;
        }


        /// <summary>
        /// Classifies a literal. Tokens._CON covers $, % and single-character tokens, and digit-led
        /// tokens without a dot. TokenType.FCON covers digit-led tokens containing a dot.
        /// 0xffffffff marks a quote token of two characters or fewer. Everything else returns 0,
        /// including longer quoted strings. An empty token throws.
        /// </summary>
        static public uint gettype(string token)
        {
            if (token[0] == '$')
                return (Tokens._CON);

            if (token[0] == '%')
                return (Tokens._CON);

            if (token[0] == '"')
                if (token.Length > 2)
                {
                    if (token[2] == '"')
                        return (Tokens._CON);
                }
                else
                    return 0xffffffff;

            if ((token[0] >= '0') & (token[0] <= '9'))
            {

                if (token.Contains('.'))
                    return (TokenType.FCON);

                return (Tokens._CON);
            }

            return 0;
        }
        
        static public double GetPicFloat(double value)
        {
            // The inverse of GetPicInt: the value's IEEE single bits as an integer, so 1.0 gives
            // 1065353216 (0x3F800000).
            return BitConverter.ToUInt32(BitConverter.GetBytes((float)value), 0);
        }

        static public double GetPicInt(double value)
        {
            // Reads the integer's 32 bits as an IEEE single, so 1065353216 (0x3F800000) gives 1.0.
            // The cast to uint drops any fractional part first.
            return BitConverter.ToSingle(BitConverter.GetBytes((uint)value), 0);
        }
    }
    #endregion

    #region NodeList
    class NodeList : LinkedList<node>
    {
        static uint userlinecount = 0, usertokencount = 0;

        /* Begin and End are standard for iterating through the list.
         * START or FINISH of code.
         */

        public LinkedListNode<node> begin(ref LinkedListNode<node> code)
        {
            // The argument is ignored; an empty list gives null.
            return this.First;
        }

        public LinkedListNode<node> end(ref LinkedListNode<node> code)
        {
            // As in begin, the argument is ignored and an empty list gives null.
            return this.Last;
        }



        public LinkedListNode<node> inc(ref LinkedListNode<node> code)
        {
           // Gives null past the tail. The ref argument itself is not advanced, and a null
           // argument throws.
           return code.Next;              
        }

        public LinkedListNode<node> dec(ref LinkedListNode<node> code)
        {
        	// Gives null before the head; the argument is not moved.
        	return code.Previous;

        }

        /* Del will remove the current node while iterating,
         * be careful with this.
         */

        public LinkedListNode<node> del(ref LinkedListNode<node> code)
        {
            // Next and Previous are read before Remove because Remove detaches the node and clears
            // its links. Returns the following node, or the previous one when the tail is removed,
            // which a forward walk has already visited. Returns null once the list is empty. The
            // node must belong to this list, or Remove throws InvalidOperationException.
            LinkedListNode<node> temp;
            if (code.Next != null)
                temp = code.Next;
            else
                temp = code.Previous;
            this.Remove(code);
            return temp;
        }


        public void freecode(ref LinkedList<node> code)
        {
            // Empties this list; the argument is left as it was.
            this.Clear();
            return;
        }


        public LinkedListNode<node> Lineparser(ref LinkedListNode<node> code, string filename, uint filenum)
        {
            return code;

        }

        /* node* saveword:
         * stores a word into a tokenlist, this is so words can be
         * sent to the interpreter to be made into machine code
         */

        public LinkedListNode<node> saveword(ref LinkedListNode<node> code, string word, uint line, string text, string file, uint filenum)
        {
            // Empty words, and words made only of characters with code 32 or below, are dropped
            // and not counted.
            uint type;
            bool isBlank = true;

            if (word == "")
                return (code);

            for (int i = 0; i < word.Length; i++)
            {
                if (word[i] > 32)
                    isBlank = false;
            }
            if (isBlank == true)
                return (code);



            // The type check runs before the node is added, so an empty character literal throws
            // with nothing added or counted.
            if ((type = Conversion.gettype(word)) == 0xffffffff)
                throw new InvalidOperationException("Empty character string: \"NULL\"");
            else
                code = addnode(ref code, word, Conversion.getvalue(word), type, line, text, file, filenum);

            // A ":" counts toward userlinecount and every other word toward usertokencount. Both
            // counters are static, so they total across every NodeList, and nothing here resets
            // them.
            if (word == ":")
                userlinecount++;
            else
                usertokencount++;
            return (code);

        }

        public LinkedListNode<node> addnode(ref LinkedListNode<node> code, string str, double value, uint type, uint line, string text, string file, uint filenum)
        {
            // The new node is linked after code and returned, so the caller moves onto it. With
            // no code yet, as for the first word, it goes at the end of the list.
            node word = new node();
            word.token = str;
            word.value = value;
            word.type = type;
            word.line = line;
            word.text = text;
            word.filename = file;
            word.file = filenum;

            if (code == null)
                return this.AddLast(word);
            return this.AddAfter(code, word);
        }

        public LinkedListNode<node> Exp2(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
           return code; 
        }


        public LinkedListNode<node> Exp3(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
             return code; 
        }

        public LinkedListNode<node> Exp4(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
             return code; 
        }

        public LinkedListNode<node> Exp5(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
             return code; 
        }

        public LinkedListNode<node> Exp6(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
             return code; 
        }

        public LinkedListNode<node> Exp7(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
             return code; 
        }

        public LinkedListNode<node> Exp8(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
             return code; 
        }

        public LinkedListNode<node> Exp9(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
            return code; 
        }
        
        public LinkedListNode<node> Exp10(ref LinkedListNode<node> code, ref int isFloat, ref TokenList list)
        {
            return code; 
        }

        public void arith(ref LinkedListNode<node> op, ref int isFloat1, ref int isFloat2, ref TokenList list)
        {
        }

        public void unary(ref LinkedListNode<node> op, ref int isFloat, ref TokenList list)
        {
        }
    }
    #endregion

    #region MBasic

    class MBasic
    {
        /// <summary>
        /// 16384 is 16 x 1024 and 131072 is 128 x 1024.
        /// </summary>
        public const int RAM_SIZE = 16384;
        public const int ROM_SIZE = 131072;
    }
#endregion
}
