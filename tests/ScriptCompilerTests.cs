/*
 * Checks the script compiler's word list and literal conversion. NodeList.saveword links each word
 * after the node it is given and returns the new node, which is fed into the next call to keep
 * source order. del removes a node and hands back a neighbour. Conversion reads literals written
 * in several radix notations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace LorraVia.Tests
{
    public class ScriptCompilerTests
    {
        /// <summary>
        /// Words saved one after another come out of the list in order, each with its token, value,
        /// type and place; a blank word adds nothing.
        /// </summary>
        [Fact]
        public void SavedWordsComeOutInOrder()
        {
            NodeList list = new NodeList();
            LinkedListNode<node> code = null;

            code = list.saveword(ref code, "$1F", 3, "x = $1F + 1.5", "main.bas", 2);
            // The blank word adds no node, and what it returns still serves as the place after $1F
            // where 1.5 then lands.
            code = list.saveword(ref code, " \t", 3, "x = $1F + 1.5", "main.bas", 2);
            code = list.saveword(ref code, "1.5", 3, "x = $1F + 1.5", "main.bas", 2);
            code = list.saveword(ref code, "speed", 4, "speed = 0", "main.bas", 2);

            Assert.Equal(new[] { "$1F", "1.5", "speed" }, list.Select(n => n.token));
            // $1F is hex for 31, 1.5 keeps its fraction, and a name such as speed has value 0.
            Assert.Equal(new[] { 31.0, 1.5, 0.0 }, list.Select(n => n.value));
            // Hex gives _CON, a decimal fraction gives FCON, and a name gives type 0.
            Assert.Equal(new uint[] { Tokens._CON, TokenType.FCON, 0 }, list.Select(n => n.type));
            Assert.Same(list.Last, code);
            // Line, text, file name and file number come from the call that made the node.
            Assert.Equal(4u, code.Value.line);
            Assert.Equal("speed = 0", code.Value.text);
            Assert.Equal("main.bas", code.Value.filename);
            Assert.Equal(2u, code.Value.file);
        }

        /// <summary>
        /// A list of the words saved one after another, all from line 1 of main.bas.
        /// </summary>
        private static NodeList Saved(params string[] words)
        {
            NodeList list = new NodeList();
            LinkedListNode<node> code = null;
            foreach (string word in words)
                code = list.saveword(ref code, word, 1, string.Join(" ", words), "main.bas", 0);
            return list;
        }

        /// <summary>
        /// A word is linked after the node it is given, not at the list's end.
        /// </summary>
        [Fact]
        public void WordIsLinkedAfterTheGivenNode()
        {
            NodeList list = Saved("A", "B");

            LinkedListNode<node> first = list.First;
            // Inserting after First puts the colon between A and B, even though B is already the
            // tail.
            LinkedListNode<node> added = list.saveword(ref first, ":", 1, "A : B", "main.bas", 0);

            Assert.Equal(new[] { "A", ":", "B" }, list.Select(n => n.token));
            Assert.Same(list.First.Next, added);
        }

        [Fact]
        public void EmptyCharacterLiteralThrowsAndAddsNothing()
        {
            NodeList list = Saved("A");
            LinkedListNode<node> code = list.Last;

            Assert.Throws<InvalidOperationException>(() => list.saveword(ref code, "\"\"", 1, "A \"\"", "main.bas", 0));
            Assert.Single(list);
        }

        [Fact]
        public void DelReturnsTheNextNodeOrThePreviousAtTheTail()
        {
            NodeList list = Saved("A", "B", "C");

            LinkedListNode<node> first = list.First;
            LinkedListNode<node> next = list.del(ref first);
            LinkedListNode<node> last = list.Last;
            // The tail has no next node, so the previous one, B, comes back, and after both
            // removals B is the only node.
            LinkedListNode<node> previous = list.del(ref last);

            Assert.Equal("B", next.Value.token);
            Assert.Equal("B", previous.Value.token);
            Assert.Single(list);
        }

        /// <summary>
        /// $, 0X and a trailing H mark hex; % and a trailing B mark binary; a trailing D marks
        /// decimal; a quoted single character gives its code, 65 for A.
        /// </summary>
        [Theory]
        [InlineData("$1F", 31)]
        [InlineData("0X1F", 31)]
        [InlineData("1FH", 31)]
        [InlineData("%101", 5)]
        [InlineData("101B", 5)]
        [InlineData("\"A\"", 65)]
        [InlineData("12D", 12)]
        [InlineData("1.5", 1.5)]
        [InlineData("speed", 0)]
        public void LiteralHasItsValue(string token, double value)
        {
            Assert.Equal(value, Conversion.getvalue(token));
        }

        [Theory]
        [InlineData("$1F", Tokens._CON)]
        [InlineData("%101", Tokens._CON)]
        [InlineData("\"A\"", Tokens._CON)]
        [InlineData("12", Tokens._CON)]
        [InlineData("1.5", TokenType.FCON)]
        [InlineData("\"A", 0xffffffff)]
        [InlineData("\"AB\"", 0)]
        [InlineData("speed", 0)]
        public void LiteralHasItsClass(string token, uint type)
        {
            Assert.Equal(type, Conversion.gettype(token));
        }

        /// <summary>
        /// Each token has a digit outside its radix: G or lowercase f after $, 2 in binary, F
        /// before a B suffix, or a second dot.
        /// </summary>
        [Theory]
        [InlineData("$1G")]
        [InlineData("$1f")]
        [InlineData("%102")]
        [InlineData("0FB")]
        [InlineData("1.2.3")]
        public void BadDigitThrows(string token)
        {
            Assert.Throws<InvalidOperationException>(() => Conversion.getvalue(token));
        }

        /// <summary>
        /// A decimal constant keeps its dot as the decimal point where the machine's culture uses a
        /// comma.
        /// </summary>
        [Fact]
        public void DecimalConstantIgnoresTheMachineCulture()
        {
            // The culture is swapped to one with a decimal comma and restored in finally, so later
            // tests on this thread are unaffected.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.5, Conversion.getvalue("1.5"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PicFloatAndPicIntUndoEachOther()
        {
            // GetPicInt maps the values that GetPicFloat makes back to the starting numbers.
            Assert.Equal(1065353216.0, Conversion.GetPicFloat(1.0));
            Assert.Equal(3223322624.0, Conversion.GetPicFloat(-2.5));
            Assert.Equal(1.0, Conversion.GetPicInt(1065353216));
            Assert.Equal(-2.5, Conversion.GetPicInt(Conversion.GetPicFloat(-2.5)));
        }
    }
}
