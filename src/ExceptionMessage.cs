/*
 * Builds exception messages and keeps the last one in a public static field shared by every
 * caller, including the directory and path helpers. Each MessageException overload that takes
 * arguments overwrites the field and returns the text. The parameterless overload returns the
 * field and resets it to empty, so a second read gives "". Throw stores the message first, then
 * throws a plain Exception with it.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
    /// <summary>
    /// Description of GestionException.
    /// </summary>
    public static class ExceptionMessage
    {
        public static string gch_ExceptionMessage = "";

        // Fonctions 			

        public static string MessageException( string ch_V_Message, Exception ex )
        {
            // Only ex.Message is kept, not the stack or inner exceptions; a null ex throws
            // NullReferenceException here.
            gch_ExceptionMessage =  ch_V_Message + Environment.NewLine + ex.Message ;
            return gch_ExceptionMessage;
        }

        public static string MessageException( string ch_V_Message )
        {
            gch_ExceptionMessage = ch_V_Message;
            return gch_ExceptionMessage;
        }

        public static string MessageException()
        {
            string ch_V_RetourMessage = gch_ExceptionMessage;
            gch_ExceptionMessage = "";
            return ch_V_RetourMessage;
        }

        public static void Throw( string ch_V_Message )
        {
            string exception_message = MessageException( ch_V_Message );
            throw new Exception( exception_message );
        }

        public static void Throw( string ch_V_Message, Exception ex )
        {
            string exception_message = MessageException( ch_V_Message, ex );
            throw new Exception( exception_message );
        }

        [TestClass]
        public class Tests
        {
            [TestMethod]
            public void Throw_AsExpected()
            {
                Exception oException = Assert.ThrowsException<Exception>( () => Throw( "Erreur", new Exception( "cause" )));
                Assert.AreEqual( "Erreur" + Environment.NewLine + "cause", oException.Message );
                Assert.AreEqual( oException.Message, MessageException() );
                Assert.AreEqual( "", MessageException() );
            }
        }
    }
}
