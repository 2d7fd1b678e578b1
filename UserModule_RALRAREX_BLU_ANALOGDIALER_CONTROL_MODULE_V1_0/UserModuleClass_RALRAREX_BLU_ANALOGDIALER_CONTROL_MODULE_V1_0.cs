/*
 * Bridges control-system signals to an analog dialer component: button presses on digital inputs
 * are turned into component calls, and component callbacks are turned back into feedback outputs.
 * Each keypad press stores one key code in the shared KEYPADKEY field and passes it to the
 * component's Keypad method. Call, redial, flash, speed-dial and auto-answer presses call the
 * matching component methods directly. LogosSplusInitialize creates and registers every input,
 * output and parameter and attaches the push handlers, LogosSimplSharpInitialize creates the
 * component, and FunctionMain installs the six callbacks before registering and configuring the
 * component. The toggle handlers read the current feedback outputs, which only the callbacks
 * write, to choose the next state.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Amib.Threading;

namespace UserModule_RALRAREX_BLU_ANALOGDIALER_CONTROL_MODULE_V1_0
{
    /// <summary>
    /// One module instance owns one dialer component, its keypad and call-control inputs, and
    /// sixteen-slot speed-dial arrays. The callback methods are public so they can be handed to the
    /// component as delegates. The push handlers are private and reached only through the handler
    /// wrappers added in LogosSplusInitialize.
    /// </summary>
    public class UserModuleClass_RALRAREX_BLU_ANALOGDIALER_CONTROL_MODULE_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        /// <summary>
        /// The ten digit inputs KEY_0 to KEY_9 take join numbers 0 to 9 from the constants near the
        /// end of the class, and each has its own push handler that sends the matching digit key
        /// code.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput KEY_0;
        Crestron.Logos.SplusObjects.DigitalInput KEY_1;
        Crestron.Logos.SplusObjects.DigitalInput KEY_2;
        Crestron.Logos.SplusObjects.DigitalInput KEY_3;
        Crestron.Logos.SplusObjects.DigitalInput KEY_4;
        Crestron.Logos.SplusObjects.DigitalInput KEY_5;
        Crestron.Logos.SplusObjects.DigitalInput KEY_6;
        Crestron.Logos.SplusObjects.DigitalInput KEY_7;
        Crestron.Logos.SplusObjects.DigitalInput KEY_8;
        Crestron.Logos.SplusObjects.DigitalInput KEY_9;
        /// <summary>
        /// The pound, star, plus and comma inputs take joins 10 to 13, after the digits, and are
        /// also forwarded to the component as key codes through KEYPADKEY.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput KEY_POUND;
        Crestron.Logos.SplusObjects.DigitalInput KEY_STAR;
        Crestron.Logos.SplusObjects.DigitalInput KEY_PLUS;
        Crestron.Logos.SplusObjects.DigitalInput KEY_COMMA;
        /// <summary>
        /// BACKSPACE and CLEAR are sent through the same Keypad call as the digits, so the
        /// component edits its own keypad text, which comes back through ONKEYPADTEXTCHANGE.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput BACKSPACE;
        Crestron.Logos.SplusObjects.DigitalInput CLEAR;
        /// <summary>
        /// HANGUP sits on join 16, and that same constant, HANGUP__DigitalInput__, is used as the
        /// element count for all four sixteen-slot arrays built in LogosSplusInitialize.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput HANGUP;
        Crestron.Logos.SplusObjects.DigitalInput DIAL_PICKUP;
        Crestron.Logos.SplusObjects.DigitalInput REDIAL;
        Crestron.Logos.SplusObjects.DigitalInput FLASH;
        /// <summary>
        /// A push here flips auto-answer using AUTOANSWERRINGCOUNT as the ring count to enable
        /// with, and AUTOANSWERRINGCOUNT_FB as the current state.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput AUTOANSWERTOGGLE;
        /// <summary>
        /// A push here applies the AUTOANSWERRINGCOUNT value as given, so a push while that input
        /// is 0 passes 0 to the component.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput AUTOANSWERSET;
        Crestron.Logos.SplusObjects.DigitalInput SILENTRINGINGTOGGLE;
        /// <summary>
        /// Sixteen inputs on joins 23 to 38, and every element shares one push handler. The handler
        /// uses the 1-based index of the pressed element as the speed-dial slot to store into.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> STOREKEYPADTEXT_AS_SPEEDDIAL;
        /// <summary>
        /// Sixteen inputs on joins 39 to 54, sharing one handler that recalls the slot matching the
        /// 1-based index of the pressed element.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> RECALL_SPEEDDIAL;
        /// <summary>
        /// The ring count used by the two auto-answer handlers. It is read only when one of those
        /// inputs is pushed, so changing it alone sends nothing to the component.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogInput AUTOANSWERRINGCOUNT;
        /// <summary>
        /// The four digital feedbacks are written only by component callbacks, never directly by
        /// the push handlers.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalOutput IS_OFFHOOK_FB;
        Crestron.Logos.SplusObjects.DigitalOutput IS_RINGING_FB;
        Crestron.Logos.SplusObjects.DigitalOutput AUTOANSWERENABLE_FB;
        Crestron.Logos.SplusObjects.DigitalOutput SILENTRINGING_FB;
        /// <summary>
        /// Mirrors the ring count reported by ONAUTOANSWERCHANGE. The auto-answer toggle tests this
        /// value for zero to decide whether auto-answer is off.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogOutput AUTOANSWERRINGCOUNT_FB;
        /// <summary>
        /// Carries the keypad text exactly as reported by the component; nothing in this class
        /// builds or trims it.
        /// </summary>
        Crestron.Logos.SplusObjects.StringOutput KEYPAD_TEXT__DOLLAR__;
        /// <summary>
        /// Phone-number outputs for slots 1 to 16 on string joins 2 to 17, written only by
        /// ONSPEEDDIALENTRYCHANGE.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.StringOutput> PHONENUM_SPEEDDIAL__DOLLAR__;
        /// <summary>
        /// Name outputs for slots 1 to 16 on string joins 18 to 33. An empty reported name is
        /// replaced by a generated label.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.StringOutput> NAME_SPEEDDIAL__DOLLAR__;
        /// <summary>
        /// Passed to RegisterComponent in FunctionMain, once, at startup.
        /// </summary>
        UShortParameter COMMANDPROCESSORID;
        /// <summary>
        /// Passed as text to Configure in FunctionMain, after registration.
        /// </summary>
        StringParameter OBJECTID;
        /// <summary>
        /// Created in LogosSimplSharpInitialize and wired in FunctionMain; every push handler calls
        /// into it and every callback is raised from it.
        /// </summary>
        MeltaNex.Components.AnalogDialerComponent COMPONENT;
        /// <summary>
        /// Shared scratch value: each keypad handler assigns its key code here and immediately
        /// passes it to Keypad. It starts at key code 0, set in LogosSimplSharpInitialize.
        /// </summary>
        MeltaNex.Components.KeypadKeys KEYPADKEY;
        
        /// <summary>
        /// Callback set in FunctionMain as OnRingingChange; copies the reported state to
        /// IS_RINGING_FB. This and the other callbacks use a try/finally without a catch, so an
        /// exception from the body still runs ObjectFinallyHandler and then propagates to the
        /// component that raised the callback.
        /// </summary>
        public void ONRINGINGCHANGE ( ushort STATE )
            {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 131;
                // The ushort cast passes the state through unchanged; any nonzero state drives the
                // digital output high.
                IS_RINGING_FB  .Value = (ushort) ( STATE ) ; 
                
            }
            
            finally
            { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Callback set as OnRingTypeChange. The value it writes to SILENTRINGING_FB is what
        /// SILENTRINGINGTOGGLE later reads, so the toggle follows what the component reports rather
        /// than what was last requested.
        /// </summary>
        public void ONRINGTYPECHANGE ( ushort STATE )
            {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 136;
                SILENTRINGING_FB  .Value = (ushort) ( STATE ) ; 
                
            }
            
            finally
            { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Callback set as OnAutoAnswerChange; one ring count drives two feedbacks. For example, a
        /// count of 3 sets AUTOANSWERRINGCOUNT_FB to 3 and AUTOANSWERENABLE_FB to 1, while a count
        /// of 0 sets both to 0.
        /// </summary>
        public void ONAUTOANSWERCHANGE ( ushort RINGCOUNT )
            {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 141;
                // Stored before the enable flag. AUTOANSWERTOGGLE tests this output, not the flag,
                // to decide which way to switch.
                AUTOANSWERRINGCOUNT_FB  .Value = (ushort) ( RINGCOUNT ) ; 
                
                __context__.SourceCodeLine = 143;
                // Enabled means a positive ring count. The flag is derived here and never reported
                // separately by the component.
                AUTOANSWERENABLE_FB  .Value = (ushort) ( Functions.BoolToInt( (RINGCOUNT > 0) ) ) ; 
                
            }
            
            finally
            { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Callback set as OnHookStatusChange; forwards the reported state to IS_OFFHOOK_FB as it
        /// is.
        /// </summary>
        public void ONHOOKSTATUSCHANGE ( ushort STATE )
            {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 149;
                IS_OFFHOOK_FB  .Value = (ushort) ( STATE ) ; 
                
            }
            
            finally
            { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Callback set as OnKeypadTextChange. It is the only writer of KEYPAD_TEXT__DOLLAR__, so
        /// keypad, backspace and clear presses become visible only once the component reports its
        /// new text.
        /// </summary>
        public void ONKEYPADTEXTCHANGE ( SimplSharpString KEYPADTEXT )
            {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 154;
                // The string is forwarded unchanged, including an empty string when the
                // component's text is cleared.
                KEYPAD_TEXT__DOLLAR__  .UpdateValue ( KEYPADTEXT.ToString()  ) ; 
                
            }
            
            finally
            { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Callback set as OnSpeeddialEntryChange. It writes one slot's number and name to the
        /// 1-based output arrays, and indices outside 1 to 16 change nothing.
        /// </summary>
        public void ONSPEEDDIALENTRYCHANGE ( ushort INDEX , SimplSharpString PHONENUMBER , SimplSharpString NAME )
            {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 159;
                // Bounds the 1-based index to the sixteen array elements. Index 0 and, for
                // example, 17 fall through without writing, which keeps the indexer inside the
                // arrays built in LogosSplusInitialize.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( Functions.BoolToInt(INDEX > 0)) && Functions.TestForTrue( Functions.BoolToInt(INDEX <= 16)) )))  ) 
                    { 
                    __context__.SourceCodeLine = 161;
                    // The number is written as reported, so an empty number clears that slot's
                    // number output.
                    PHONENUM_SPEEDDIAL__DOLLAR__ [ INDEX]  .UpdateValue ( PHONENUMBER.ToString()  ) ; 
                    __context__.SourceCodeLine = 163;
                    // An empty name gets a generated label so the slot is never shown blank. A
                    // non-empty name is passed through.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( NAME.ToString() == "" ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 164;
                        // MakeString formats the label from the index, so slot 7 with an empty
                        // name shows "SPD 7". The cast to short is safe for the values 1 to 16
                        // that pass the check above.
                        MakeString ( NAME_SPEEDDIAL__DOLLAR__ [ INDEX] , "SPD {0:d}", (short)INDEX) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 167;
                        // A supplied name replaces whatever label or name the slot showed before.
                        NAME_SPEEDDIAL__DOLLAR__ [ INDEX]  .UpdateValue ( NAME.ToString()  ) ; 
                        } 
                    
                    } 
                
                
            }
            
            finally
            { ObjectFinallyHandler(); }
            
            }
            
        /// <summary>
        /// Push handler for KEY_0. This and the other keypad handlers cast the event info to signal
        /// arguments, start the execution context from them, and pass any exception to
        /// ObjectCatchHandler, so a failing component call does not escape the handler. The finally
        /// block always releases the context, and the method returns the module itself.
        /// </summary>
        object KEY_0_OnPush_0 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 177;
                // The key code is written to the shared field first, and the next line reads it
                // back. Both steps must stay together, since every keypad handler reuses the same
                // field.
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitZero ) ; 
                __context__.SourceCodeLine = 178;
                // The component owns the dialled text; this call only reports which key was
                // pressed, and the resulting text comes back through ONKEYPADTEXTCHANGE.
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_1: the same two steps as KEY_0 with the DigitOne key code.
        /// </summary>
        object KEY_1_OnPush_1 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 183;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitOne ) ; 
                __context__.SourceCodeLine = 184;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_2; sends DigitTwo through KEYPADKEY.
        /// </summary>
        object KEY_2_OnPush_2 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 189;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitTwo ) ; 
                __context__.SourceCodeLine = 190;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_3; sends DigitThree through KEYPADKEY.
        /// </summary>
        object KEY_3_OnPush_3 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 195;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitThree ) ; 
                __context__.SourceCodeLine = 196;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_4; sends DigitFour through KEYPADKEY.
        /// </summary>
        object KEY_4_OnPush_4 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 201;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitFour ) ; 
                __context__.SourceCodeLine = 202;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_5; sends DigitFive through KEYPADKEY.
        /// </summary>
        object KEY_5_OnPush_5 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 207;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitFive ) ; 
                __context__.SourceCodeLine = 208;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_6; sends DigitSix through KEYPADKEY.
        /// </summary>
        object KEY_6_OnPush_6 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 213;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitSix ) ; 
                __context__.SourceCodeLine = 214;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_7; sends DigitSeven through KEYPADKEY.
        /// </summary>
        object KEY_7_OnPush_7 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 219;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitSeven ) ; 
                __context__.SourceCodeLine = 220;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_8; sends DigitEight through KEYPADKEY.
        /// </summary>
        object KEY_8_OnPush_8 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 225;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitEight ) ; 
                __context__.SourceCodeLine = 226;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_9; sends DigitNine through KEYPADKEY.
        /// </summary>
        object KEY_9_OnPush_9 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 231;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.DigitNine ) ; 
                __context__.SourceCodeLine = 232;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_POUND; sends the Pound key code the same way as the digits.
        /// </summary>
        object KEY_POUND_OnPush_10 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 237;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.Pound ) ; 
                __context__.SourceCodeLine = 238;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_STAR; the star input maps to the Asterisk key code.
        /// </summary>
        object KEY_STAR_OnPush_11 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 243;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.Asterisk ) ; 
                __context__.SourceCodeLine = 244;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_COMMA, attached in LogosSplusInitialize before the plus handler
        /// even though the plus input has the lower join number.
        /// </summary>
        object KEY_COMMA_OnPush_12 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 249;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.Comma ) ; 
                __context__.SourceCodeLine = 250;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for KEY_PLUS; sends the Plus key code.
        /// </summary>
        object KEY_PLUS_OnPush_13 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 255;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.Plus ) ; 
                __context__.SourceCodeLine = 256;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for BACKSPACE. It goes through Keypad like a digit rather than through a
        /// separate editing call.
        /// </summary>
        object BACKSPACE_OnPush_14 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 261;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.Backspace ) ; 
                __context__.SourceCodeLine = 262;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for CLEAR; sends the Clear key code through Keypad, and the emptied text
        /// returns through the keypad text callback.
        /// </summary>
        object CLEAR_OnPush_15 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 267;
                KEYPADKEY = (MeltaNex.Components.KeypadKeys) ( MeltaNex.Components.KeypadKeys.Clear ) ; 
                __context__.SourceCodeLine = 268;
                COMPONENT . Keypad ( KEYPADKEY ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for DIAL_PICKUP; calls OffHook with no arguments. The hook state feedback
        /// changes only when the component reports it back through ONHOOKSTATUSCHANGE.
        /// </summary>
        object DIAL_PICKUP_OnPush_16 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 273;
                COMPONENT . OffHook ( ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for HANGUP; calls OnHook. As with pickup, IS_OFFHOOK_FB is left for the
        /// callback to update.
        /// </summary>
        object HANGUP_OnPush_17 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 278;
                COMPONENT . OnHook ( ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for REDIAL; calls Redial without passing the keypad text or a number.
        /// </summary>
        object REDIAL_OnPush_18 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 283;
                COMPONENT . Redial ( ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler for FLASH; calls Flash with no arguments.
        /// </summary>
        object FLASH_OnPush_19 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 288;
                COMPONENT . Flash ( ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler shared by all sixteen store inputs. The slot to store comes from the event
        /// rather than from a separate handler per element.
        /// </summary>
        object STOREKEYPADTEXT_AS_SPEEDDIAL_OnPush_20 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 293;
                // GetLastModifiedArrayIndex gives the 1-based position of the element that fired,
                // so pressing the fourth store input stores into slot 4. The updated entry returns
                // through ONSPEEDDIALENTRYCHANGE.
                COMPONENT . StoreSpeeddial ( (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler shared by all sixteen recall inputs, resolving the slot the same way as the
        /// store handler.
        /// </summary>
        object RECALL_SPEEDDIAL_OnPush_21 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 298;
                // The 1-based element index is passed as the slot, so the fifth recall input
                // recalls slot 5.
                COMPONENT . RecallSpeeddial ( (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler that flips auto-answer. The current state comes from
        /// AUTOANSWERRINGCOUNT_FB, and the count to enable with comes from AUTOANSWERRINGCOUNT.
        /// </summary>
        object AUTOANSWERTOGGLE_OnPush_22 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                // Local copy of the ring count, so the default below can replace 0 without
                // touching the input.
                ushort USERVALUE = 0;
                
                
                __context__.SourceCodeLine = 305;
                // The input is sampled at the moment of the press; later changes to it do not
                // re-run this handler.
                USERVALUE = (ushort) ( AUTOANSWERRINGCOUNT  .UshortValue ) ; 
                __context__.SourceCodeLine = 307;
                // A ring count of 0 would leave auto-answer disabled, so 0 is replaced by 3. An
                // input of 0 enables with 3 rings, and an input of 5 enables with 5.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( USERVALUE == 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 308;
                    USERVALUE = (ushort) ( 3 ) ; 
                    } 
                
                __context__.SourceCodeLine = 310;
                // A zero reported ring count means auto-answer is off, so this press enables it.
                // Any nonzero count means it is on, so this press disables it.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( AUTOANSWERRINGCOUNT_FB  .Value == 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 311;
                    // Enables with the chosen count. The feedback outputs change only when the
                    // component reports back through ONAUTOANSWERCHANGE.
                    COMPONENT . AutoAnswer ( (ushort) ( USERVALUE ) ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 313;
                    // A ring count of 0 disables auto-answer, matching how ONAUTOANSWERCHANGE
                    // treats a count of 0 as not enabled.
                    COMPONENT . AutoAnswer ( (ushort) ( 0 ) ) ; 
                    }
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler that sends the ring count input as it stands. Unlike the toggle, it does
        /// not replace 0, so a push while the input is 0 disables auto-answer.
        /// </summary>
        object AUTOANSWERSET_OnPush_23 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 318;
                // Reads the analog input at push time and passes it straight to AutoAnswer.
                COMPONENT . AutoAnswer ( (ushort) ( AUTOANSWERRINGCOUNT  .UshortValue ) ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        /// <summary>
        /// Push handler that flips silent ringing, using the last ring type reported through
        /// ONRINGTYPECHANGE as the current state.
        /// </summary>
        object SILENTRINGINGTOGGLE_OnPush_24 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 323;
                // Any nonzero feedback counts as silent ringing being on.
                if ( Functions.TestForTrue  ( ( SILENTRINGING_FB  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 324;
                    // Silent ringing is on, so ring type 0 is requested to turn it off.
                    COMPONENT . RingType ( (ushort) ( 0 ) ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 326;
                    // Silent ringing is off, so ring type 1 is requested; the feedback flips only
                    // once the component reports the new type.
                    COMPONENT . RingType ( (ushort) ( 1 ) ) ; 
                    } 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
            
        
        /// <summary>
        /// Startup routine: waits for initialization, installs all six callbacks, then registers
        /// and configures the component. Any exception goes to ObjectCatchHandler, so a failure in
        /// registration or configuration is not rethrown from here.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 336;
                // Blocks until initialization is complete, so the parameter values read below are
                // in place before they are used.
                WaitForInitializationComplete ( ) ; 
                __context__.SourceCodeLine = 337;
                // The six callbacks are assigned before RegisterComponent and Configure, so they
                // are already set when those calls run.
                COMPONENT . OnRingingChange = new MeltaNex.IntegerCallback( ONRINGINGCHANGE ) ; 
                __context__.SourceCodeLine = 338;
                COMPONENT . OnAutoAnswerChange = new MeltaNex.IntegerCallback( ONAUTOANSWERCHANGE ) ; 
                __context__.SourceCodeLine = 339;
                COMPONENT . OnHookStatusChange = new MeltaNex.IntegerCallback( ONHOOKSTATUSCHANGE ) ; 
                __context__.SourceCodeLine = 340;
                COMPONENT . OnKeypadTextChange = new MeltaNex.StringCallback( ONKEYPADTEXTCHANGE ) ; 
                __context__.SourceCodeLine = 341;
                // The speed-dial callback uses its own delegate type because it carries an index,
                // a number and a name instead of a single value.
                COMPONENT . OnSpeeddialEntryChange = new MeltaNex.Components.SpeedDialCallback( ONSPEEDDIALENTRYCHANGE ) ; 
                __context__.SourceCodeLine = 342;
                COMPONENT . OnRingTypeChange = new MeltaNex.IntegerCallback( ONRINGTYPECHANGE ) ; 
                __context__.SourceCodeLine = 344;
                // Registers with the command processor whose ID is given by the COMMANDPROCESSORID
                // parameter. This happens before Configure, which names the object.
                COMPONENT . RegisterComponent ( (ushort) ( COMMANDPROCESSORID  .Value ) ) ; 
                __context__.SourceCodeLine = 345;
                // Configures the component with the OBJECTID parameter read as text.
                COMPONENT . Configure ( OBJECTID  .ToString() ) ; 
                
                
            }
            
            catch(System.Exception __splusExceptionCatchVar__)
                { ObjectCatchHandler(__splusExceptionCatchVar__); }
            finally
            { ObjectFinallyHandler(); }
            // Returns the argument it received unchanged.
            return __obj__;
            }
            
        /// <summary>
        /// Builds every signal and parameter object, adds each to the base class lookup lists under
        /// its join constant, and attaches the push handlers. The component itself is created
        /// separately in LogosSimplSharpInitialize.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            // Created first; it is populated and published as NVRAM at the end of this method.
            _SplusNVRAM = new SplusNVRAM( this );
            
            // Each input is constructed with its join constant and added to m_DigitalInputList
            // under that same constant, so the join number is the lookup key for the signal.
            KEY_0 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_0__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_0__DigitalInput__, KEY_0 );
            
            KEY_1 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_1__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_1__DigitalInput__, KEY_1 );
            
            KEY_2 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_2__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_2__DigitalInput__, KEY_2 );
            
            KEY_3 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_3__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_3__DigitalInput__, KEY_3 );
            
            KEY_4 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_4__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_4__DigitalInput__, KEY_4 );
            
            KEY_5 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_5__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_5__DigitalInput__, KEY_5 );
            
            KEY_6 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_6__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_6__DigitalInput__, KEY_6 );
            
            KEY_7 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_7__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_7__DigitalInput__, KEY_7 );
            
            KEY_8 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_8__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_8__DigitalInput__, KEY_8 );
            
            KEY_9 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_9__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_9__DigitalInput__, KEY_9 );
            
            KEY_POUND = new Crestron.Logos.SplusObjects.DigitalInput( KEY_POUND__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_POUND__DigitalInput__, KEY_POUND );
            
            KEY_STAR = new Crestron.Logos.SplusObjects.DigitalInput( KEY_STAR__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_STAR__DigitalInput__, KEY_STAR );
            
            KEY_PLUS = new Crestron.Logos.SplusObjects.DigitalInput( KEY_PLUS__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_PLUS__DigitalInput__, KEY_PLUS );
            
            KEY_COMMA = new Crestron.Logos.SplusObjects.DigitalInput( KEY_COMMA__DigitalInput__, this );
            m_DigitalInputList.Add( KEY_COMMA__DigitalInput__, KEY_COMMA );
            
            BACKSPACE = new Crestron.Logos.SplusObjects.DigitalInput( BACKSPACE__DigitalInput__, this );
            m_DigitalInputList.Add( BACKSPACE__DigitalInput__, BACKSPACE );
            
            CLEAR = new Crestron.Logos.SplusObjects.DigitalInput( CLEAR__DigitalInput__, this );
            m_DigitalInputList.Add( CLEAR__DigitalInput__, CLEAR );
            
            HANGUP = new Crestron.Logos.SplusObjects.DigitalInput( HANGUP__DigitalInput__, this );
            m_DigitalInputList.Add( HANGUP__DigitalInput__, HANGUP );
            
            DIAL_PICKUP = new Crestron.Logos.SplusObjects.DigitalInput( DIAL_PICKUP__DigitalInput__, this );
            m_DigitalInputList.Add( DIAL_PICKUP__DigitalInput__, DIAL_PICKUP );
            
            REDIAL = new Crestron.Logos.SplusObjects.DigitalInput( REDIAL__DigitalInput__, this );
            m_DigitalInputList.Add( REDIAL__DigitalInput__, REDIAL );
            
            FLASH = new Crestron.Logos.SplusObjects.DigitalInput( FLASH__DigitalInput__, this );
            m_DigitalInputList.Add( FLASH__DigitalInput__, FLASH );
            
            AUTOANSWERTOGGLE = new Crestron.Logos.SplusObjects.DigitalInput( AUTOANSWERTOGGLE__DigitalInput__, this );
            m_DigitalInputList.Add( AUTOANSWERTOGGLE__DigitalInput__, AUTOANSWERTOGGLE );
            
            AUTOANSWERSET = new Crestron.Logos.SplusObjects.DigitalInput( AUTOANSWERSET__DigitalInput__, this );
            m_DigitalInputList.Add( AUTOANSWERSET__DigitalInput__, AUTOANSWERSET );
            
            SILENTRINGINGTOGGLE = new Crestron.Logos.SplusObjects.DigitalInput( SILENTRINGINGTOGGLE__DigitalInput__, this );
            m_DigitalInputList.Add( SILENTRINGINGTOGGLE__DigitalInput__, SILENTRINGINGTOGGLE );
            
            // The array count is HANGUP__DigitalInput__, whose value 16 matches the sixteen slots
            // that ONSPEEDDIALENTRYCHANGE accepts.
            STOREKEYPADTEXT_AS_SPEEDDIAL = new InOutArray<DigitalInput>( HANGUP__DigitalInput__, this );
            // The loop runs i from 0 to 15 but fills elements i+1, so the array is used 1-based,
            // with elements 1 to 16.
            for( uint i = 0; i < HANGUP__DigitalInput__; i++ )
            {
                // Each element gets its own join, 23 plus i, which gives 23 to 38, and is also
                // given the base join of the array.
                STOREKEYPADTEXT_AS_SPEEDDIAL[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__ + i, STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__, this );
                m_DigitalInputList.Add( STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__ + i, STOREKEYPADTEXT_AS_SPEEDDIAL[i+1] );
            }
            
            // Same layout as the store array, on joins 39 plus i, which gives 39 to 54.
            RECALL_SPEEDDIAL = new InOutArray<DigitalInput>( HANGUP__DigitalInput__, this );
            for( uint i = 0; i < HANGUP__DigitalInput__; i++ )
            {
                RECALL_SPEEDDIAL[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( RECALL_SPEEDDIAL__DigitalInput__ + i, RECALL_SPEEDDIAL__DigitalInput__, this );
                m_DigitalInputList.Add( RECALL_SPEEDDIAL__DigitalInput__ + i, RECALL_SPEEDDIAL[i+1] );
            }
            
            // The four digital outputs take joins 0 to 3 in their own numbering, separate from the
            // digital inputs.
            IS_OFFHOOK_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_OFFHOOK_FB__DigitalOutput__, this );
            m_DigitalOutputList.Add( IS_OFFHOOK_FB__DigitalOutput__, IS_OFFHOOK_FB );
            
            IS_RINGING_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_RINGING_FB__DigitalOutput__, this );
            m_DigitalOutputList.Add( IS_RINGING_FB__DigitalOutput__, IS_RINGING_FB );
            
            AUTOANSWERENABLE_FB = new Crestron.Logos.SplusObjects.DigitalOutput( AUTOANSWERENABLE_FB__DigitalOutput__, this );
            m_DigitalOutputList.Add( AUTOANSWERENABLE_FB__DigitalOutput__, AUTOANSWERENABLE_FB );
            
            SILENTRINGING_FB = new Crestron.Logos.SplusObjects.DigitalOutput( SILENTRINGING_FB__DigitalOutput__, this );
            m_DigitalOutputList.Add( SILENTRINGING_FB__DigitalOutput__, SILENTRINGING_FB );
            
            // The single analog input uses join 0 of the analog and serial input numbering.
            AUTOANSWERRINGCOUNT = new Crestron.Logos.SplusObjects.AnalogInput( AUTOANSWERRINGCOUNT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( AUTOANSWERRINGCOUNT__AnalogSerialInput__, AUTOANSWERRINGCOUNT );
            
            // The analog and serial outputs share one numbering: the ring count feedback takes 0,
            // the keypad text 1, and the speed-dial strings follow.
            AUTOANSWERRINGCOUNT_FB = new Crestron.Logos.SplusObjects.AnalogOutput( AUTOANSWERRINGCOUNT_FB__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( AUTOANSWERRINGCOUNT_FB__AnalogSerialOutput__, AUTOANSWERRINGCOUNT_FB );
            
            KEYPAD_TEXT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( KEYPAD_TEXT__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( KEYPAD_TEXT__DOLLAR____AnalogSerialOutput__, KEYPAD_TEXT__DOLLAR__ );
            
            // Sixteen phone-number outputs, elements 1 to 16, on joins 2 plus i, which gives 2 to
            // 17.
            PHONENUM_SPEEDDIAL__DOLLAR__ = new InOutArray<StringOutput>( HANGUP__DigitalInput__, this );
            for( uint i = 0; i < HANGUP__DigitalInput__; i++ )
            {
                PHONENUM_SPEEDDIAL__DOLLAR__[i+1] = new Crestron.Logos.SplusObjects.StringOutput( PHONENUM_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, this );
                m_StringOutputList.Add( PHONENUM_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, PHONENUM_SPEEDDIAL__DOLLAR__[i+1] );
            }
            
            // Sixteen name outputs on joins 18 plus i, which gives 18 to 33, placed directly after
            // the phone-number outputs.
            NAME_SPEEDDIAL__DOLLAR__ = new InOutArray<StringOutput>( HANGUP__DigitalInput__, this );
            for( uint i = 0; i < HANGUP__DigitalInput__; i++ )
            {
                NAME_SPEEDDIAL__DOLLAR__[i+1] = new Crestron.Logos.SplusObjects.StringOutput( NAME_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, this );
                m_StringOutputList.Add( NAME_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, NAME_SPEEDDIAL__DOLLAR__[i+1] );
            }
            
            // The two parameters use their own numbering, 10 and 11.
            COMMANDPROCESSORID = new UShortParameter( COMMANDPROCESSORID__Parameter__, this );
            m_ParameterList.Add( COMMANDPROCESSORID__Parameter__, COMMANDPROCESSORID );
            
            OBJECTID = new StringParameter( OBJECTID__Parameter__, this );
            m_ParameterList.Add( OBJECTID__Parameter__, OBJECTID );
            
            
            // Each digit and symbol input gets its own push handler. Only pushes are handled, so
            // releasing a key sends nothing to the component.
            KEY_0.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_0_OnPush_0, true ) );
            KEY_1.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_1_OnPush_1, true ) );
            KEY_2.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_2_OnPush_2, true ) );
            KEY_3.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_3_OnPush_3, true ) );
            KEY_4.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_4_OnPush_4, true ) );
            KEY_5.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_5_OnPush_5, true ) );
            KEY_6.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_6_OnPush_6, true ) );
            KEY_7.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_7_OnPush_7, true ) );
            KEY_8.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_8_OnPush_8, true ) );
            KEY_9.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_9_OnPush_9, true ) );
            KEY_POUND.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_POUND_OnPush_10, true ) );
            KEY_STAR.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_STAR_OnPush_11, true ) );
            KEY_COMMA.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_COMMA_OnPush_12, true ) );
            KEY_PLUS.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_PLUS_OnPush_13, true ) );
            BACKSPACE.OnDigitalPush.Add( new InputChangeHandlerWrapper( BACKSPACE_OnPush_14, true ) );
            CLEAR.OnDigitalPush.Add( new InputChangeHandlerWrapper( CLEAR_OnPush_15, true ) );
            DIAL_PICKUP.OnDigitalPush.Add( new InputChangeHandlerWrapper( DIAL_PICKUP_OnPush_16, true ) );
            HANGUP.OnDigitalPush.Add( new InputChangeHandlerWrapper( HANGUP_OnPush_17, true ) );
            REDIAL.OnDigitalPush.Add( new InputChangeHandlerWrapper( REDIAL_OnPush_18, true ) );
            FLASH.OnDigitalPush.Add( new InputChangeHandlerWrapper( FLASH_OnPush_19, true ) );
            // Every store element gets a wrapper around the same handler, which tells the elements
            // apart through GetLastModifiedArrayIndex.
            for( uint i = 0; i < HANGUP__DigitalInput__; i++ )
                STOREKEYPADTEXT_AS_SPEEDDIAL[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( STOREKEYPADTEXT_AS_SPEEDDIAL_OnPush_20, true ) );
            
            // The recall elements are wired the same way, all sixteen to one handler.
            for( uint i = 0; i < HANGUP__DigitalInput__; i++ )
                RECALL_SPEEDDIAL[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( RECALL_SPEEDDIAL_OnPush_21, true ) );
            
            AUTOANSWERTOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( AUTOANSWERTOGGLE_OnPush_22, true ) );
            AUTOANSWERSET.OnDigitalPush.Add( new InputChangeHandlerWrapper( AUTOANSWERSET_OnPush_23, true ) );
            SILENTRINGINGTOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( SILENTRINGINGTOGGLE_OnPush_24, true ) );
            // The NVRAM structure has no fields of its own, so populating it adds no stored
            // values.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            // Hands the structure to the base class only after it has been populated.
            NVRAM = _SplusNVRAM;
            
        }
        
        /// <summary>
        /// Creates the dialer component and gives KEYPADKEY its starting value. FunctionMain
        /// dereferences COMPONENT when it installs the callbacks.
        /// </summary>
        public override void LogosSimplSharpInitialize()
        {
            
            // A new component per module instance; no component is shared between instances.
            COMPONENT = new MeltaNex.Components.AnalogDialerComponent();
            // Key code 0 as a starting value; each keypad handler overwrites it before use.
            KEYPADKEY = ( MeltaNex.Components.KeypadKeys ) ( 0 ) ;
            
        }
        
        /// <summary>
        /// Passes the instance name, reference ID and string encoding to the base class and does no
        /// other work.
        /// </summary>
        public UserModuleClass_RALRAREX_BLU_ANALOGDIALER_CONTROL_MODULE_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        
        /// <summary>
        /// Join numbers for the digital inputs. The four kinds of signal (digital input, digital
        /// output, analog and serial input, analog and serial output) each have their own
        /// numbering, and parameters have another.
        /// </summary>
        const uint KEY_0__DigitalInput__ = 0;
        const uint KEY_1__DigitalInput__ = 1;
        const uint KEY_2__DigitalInput__ = 2;
        const uint KEY_3__DigitalInput__ = 3;
        const uint KEY_4__DigitalInput__ = 4;
        const uint KEY_5__DigitalInput__ = 5;
        const uint KEY_6__DigitalInput__ = 6;
        const uint KEY_7__DigitalInput__ = 7;
        const uint KEY_8__DigitalInput__ = 8;
        const uint KEY_9__DigitalInput__ = 9;
        const uint KEY_POUND__DigitalInput__ = 10;
        const uint KEY_STAR__DigitalInput__ = 11;
        const uint KEY_PLUS__DigitalInput__ = 12;
        const uint KEY_COMMA__DigitalInput__ = 13;
        const uint BACKSPACE__DigitalInput__ = 14;
        const uint CLEAR__DigitalInput__ = 15;
        /// <summary>
        /// Value 16, also used as the element count for all four arrays built in
        /// LogosSplusInitialize.
        /// </summary>
        const uint HANGUP__DigitalInput__ = 16;
        const uint DIAL_PICKUP__DigitalInput__ = 17;
        const uint REDIAL__DigitalInput__ = 18;
        const uint FLASH__DigitalInput__ = 19;
        const uint AUTOANSWERTOGGLE__DigitalInput__ = 20;
        const uint AUTOANSWERSET__DigitalInput__ = 21;
        const uint SILENTRINGINGTOGGLE__DigitalInput__ = 22;
        /// <summary>
        /// First of sixteen consecutive store joins, 23 to 38. The recall base of 39 follows
        /// directly, so these two constants must stay 16 apart.
        /// </summary>
        const uint STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__ = 23;
        /// <summary>
        /// First of sixteen consecutive recall joins, 39 to 54.
        /// </summary>
        const uint RECALL_SPEEDDIAL__DigitalInput__ = 39;
        const uint AUTOANSWERRINGCOUNT__AnalogSerialInput__ = 0;
        const uint IS_OFFHOOK_FB__DigitalOutput__ = 0;
        const uint IS_RINGING_FB__DigitalOutput__ = 1;
        const uint AUTOANSWERENABLE_FB__DigitalOutput__ = 2;
        const uint SILENTRINGING_FB__DigitalOutput__ = 3;
        const uint AUTOANSWERRINGCOUNT_FB__AnalogSerialOutput__ = 0;
        const uint KEYPAD_TEXT__DOLLAR____AnalogSerialOutput__ = 1;
        /// <summary>
        /// First of sixteen phone-number string joins, 2 to 17. The name base of 18 must stay 16
        /// above it to avoid overlap.
        /// </summary>
        const uint PHONENUM_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ = 2;
        /// <summary>
        /// First of sixteen name string joins, 18 to 33.
        /// </summary>
        const uint NAME_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ = 18;
        /// <summary>
        /// Parameter numbers are looked up in m_ParameterList, separately from the signal joins.
        /// </summary>
        const uint COMMANDPROCESSORID__Parameter__ = 10;
        const uint OBJECTID__Parameter__ = 11;
        
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise, an integer result instead of a bool.
        /// </summary>
        public int IsNull(object obj){ if (obj == null) return 1; else return 0; }
        
        /// <summary>
        /// Set in LogosSplusInitialize and then exposed through the base class NVRAM member.
        /// </summary>
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// An empty non-volatile structure; its only member is the constructor that passes the
        /// owning module to the base class.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        };
        
        /// <summary>
        /// Wraps CEvent so that Reset, Set and Wait return 1 for true and 0 for false instead of a
        /// bool. The new modifier hides the base methods, so these versions apply only when called
        /// through this type.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public void Close() { base.Close(); }
            /// <summary>
            /// Converts the base boolean result to 1 or 0.
            /// </summary>
            public new int Reset() { return base.Reset() ? 1 : 0; }
            public new int Set() { return base.Set() ? 1 : 0; }
            /// <summary>
            /// The timeout is passed through in milliseconds; 1 means the event was signalled and 0
            /// means the wait returned false.
            /// </summary>
            public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
        /// <summary>
        /// Wraps CMutex in the same way, with WaitForMutex returning 1 or 0 and ReleaseMutex
        /// passing straight through.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public void Close() { base.Close(); }
            public new void ReleaseMutex() { base.ReleaseMutex(); }
            /// <summary>
            /// Returns 1 when the base wait reports success and 0 otherwise.
            /// </summary>
            public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        
    }
}
