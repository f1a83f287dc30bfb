using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using BrasaTec.Common.Extension;

namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Contains extensions methods used by the class library.</summary>
    /*-----------------------------------------------------------------------------------------*/
    internal static class Extensions
    {
        /// <summary>Converts a WPF HorizontalAlignment instance into a DNEnumHorizontalAlignmentWPF instance.</summary>
        internal static DNEnumHorizontalAlignmentWPF ToDNEnumHorizontalAlignmentWPF(this System.Windows.HorizontalAlignment obj)
        {
            // Every enum pair in this class goes through ConvertEnumToEnum from
            // BrasaTec.Common.Extension. The result depends on how that helper matches members of
            // the two types. If a member is added, renamed or renumbered on one side only, that
            // helper decides what callers get back here.
            return obj.ConvertEnumToEnum<System.Windows.HorizontalAlignment, DNEnumHorizontalAlignmentWPF>();
        }

        /// <summary>Converts a DNEnumHorizontalAlignmentWPF instance into a WPF HorizontalAlignment instance.</summary>
        internal static System.Windows.HorizontalAlignment ToHorizontalAlignment(this DNEnumHorizontalAlignmentWPF obj)
        {
            // This is the reverse of the conversion above. Keep both directions in step with one
            // enum definition, so that a value converted out and back returns the value it started
            // as.
            return obj.ConvertEnumToEnum<DNEnumHorizontalAlignmentWPF, System.Windows.HorizontalAlignment>();
        }

        /// <summary>Converts a WPF VerticalAlignment instance into a DNEnumVerticalAlignmentWPF instance.</summary>
        internal static DNEnumVerticalAlignmentWPF ToDNEnumVerticalAlignmentWPF(this System.Windows.VerticalAlignment obj)
        {
            // This has the same reliance on ConvertEnumToEnum as the horizontal case.
            // DNEnumVerticalAlignmentWPF must keep members that correspond to the WPF
            // VerticalAlignment ones.
            return obj.ConvertEnumToEnum<System.Windows.VerticalAlignment, DNEnumVerticalAlignmentWPF>();
        }

        /// <summary>Converts a DNEnumVerticalAlignmentWPF instance into a WPF VerticalAlignment instance.</summary>
        internal static System.Windows.VerticalAlignment ToVerticalAlignment(this DNEnumVerticalAlignmentWPF obj)
        {
            // This is the reverse of the vertical conversion. A DN value that has no WPF
            // counterpart is handled however ConvertEnumToEnum handles it.
            return obj.ConvertEnumToEnum<DNEnumVerticalAlignmentWPF, System.Windows.VerticalAlignment>();
        }





            /// <summary>Converts a WPF SpellingReform instance into a DNEnumSpellingReformWPF instance.</summary>
            internal static DNEnumSpellingReformWPF ToDNEnumSpellingReformWPF(this System.Windows.Controls.SpellingReform obj)
            {
                // DNEnumSpellingReformWPF must follow the members of WPF SpellingReform for this
                // conversion to pair values.
                return obj.ConvertEnumToEnum<System.Windows.Controls.SpellingReform, DNEnumSpellingReformWPF>();
            }

            /// <summary>Converts a DNEnumSpellingReformWPF instance into a WPF SpellingReform instance.</summary>
            internal static System.Windows.Controls.SpellingReform ToSpellingReform(this DNEnumSpellingReformWPF obj)
            {
                // This is the reverse of the SpellingReform conversion. Its behaviour for
                // unmatched members comes from ConvertEnumToEnum.
                return obj.ConvertEnumToEnum<DNEnumSpellingReformWPF, System.Windows.Controls.SpellingReform>();
            }


            /// <summary>Converts a WPF KeyStates instance into a DNEnumKeyStatesWPF instance.</summary>
            internal static DNEnumKeyStatesWPF ToDNEnumKeyStatesWPF(this System.Windows.Input.KeyStates obj)
            {
                // KeyStates is a flags type. Combined values such as Down | Toggled (3) reach
                // ConvertEnumToEnum as one value, so the DN enum has to keep the same bit layout:
                // None 0, Down 1, Toggled 2.
                return obj.ConvertEnumToEnum<System.Windows.Input.KeyStates, DNEnumKeyStatesWPF>();
            }

            /// <summary>Converts a DNEnumKeyStatesWPF instance into a WPF KeyStates instance.</summary>
            internal static System.Windows.Input.KeyStates ToKeyStates(this DNEnumKeyStatesWPF obj)
            {
                // This is the reverse of the key-state conversion. A combined flag value is passed
                // through the helper as a whole, the same as above.
                return obj.ConvertEnumToEnum<DNEnumKeyStatesWPF, System.Windows.Input.KeyStates>();
            }

            /// <summary>Converts a WPF Key instance into a DNEnumKeyWPF instance.</summary>
            internal static DNEnumKeyWPF ToDNEnumKeyWPF(this System.Windows.Input.Key obj)
            {
                // WPF Key has a large member set. DNEnumKeyWPF must track it for every key a
                // caller may pass, including any added to the platform enum.
                return obj.ConvertEnumToEnum<System.Windows.Input.Key, DNEnumKeyWPF>();
            }

            /// <summary>Converts a DNEnumKeyWPF instance into a WPF Key instance.</summary>
            internal static System.Windows.Input.Key ToKey(this DNEnumKeyWPF obj)
            {
                // This is the reverse of the WPF key conversion. A key that only one enum defines
                // depends on ConvertEnumToEnum's handling.
                return obj.ConvertEnumToEnum<DNEnumKeyWPF, System.Windows.Input.Key>();
            }


            /// <summary>Converts a Keys instance into a DNEnumKeys instance.</summary>
            internal static DNEnumKeys ToDNEnumKeys(this System.Windows.Forms.Keys obj)
            {
                // Windows Forms Keys combines a key code with modifier bits, for example a letter
                // together with Control. The whole combined value is what reaches the helper, so
                // DNEnumKeys has to match the modifier bits as well as the key codes.
                return obj.ConvertEnumToEnum<System.Windows.Forms.Keys, DNEnumKeys>();
            }

            /// <summary>Converts a DNEnumKeys instance into a Keys instance.</summary>
            internal static System.Windows.Forms.Keys ToKeys(this DNEnumKeys obj)
            {
                // This is the reverse of the Forms Keys conversion. Modifier bits travel with the
                // key code in the same value.
                return obj.ConvertEnumToEnum<DNEnumKeys, System.Windows.Forms.Keys>();
            }


            /// <summary>Converts a KnownColor instance into a DNEnumKnownColor instance.</summary>
            internal static DNEnumKnownColor ToDNEnumKnownColor(this System.Drawing.KnownColor obj)
            {
                // There are two ways to convert KnownColor. This one maps into the
                // DNEnumKnownColor enum. ToDNEnumKnownColorX wraps the value in an object instead.
                // The two are not interchangeable.
                return obj.ConvertEnumToEnum<System.Drawing.KnownColor, DNEnumKnownColor>();
            }

            /// <summary>Converts a DNEnumKnownColor instance into a KnownColor instance.</summary>
            internal static System.Drawing.KnownColor ToKnownColor(this DNEnumKnownColor obj)
            {
                // This is the reverse mapping for the enum form. The wrapper form uses the
                // ToKnownColor overload that takes DNEnumKnownColorX.
                return obj.ConvertEnumToEnum<DNEnumKnownColor, System.Drawing.KnownColor>();
            }


            /// <summary>Converts a FontStyle instance into a DNEnumFontStyle instance.</summary>
            internal static DNEnumFontStyle ToDNEnumFontStyle(this System.Drawing.FontStyle obj)
            {
                // Drawing FontStyle is a flags type. The DN enum keeps the same bits: Bold 1,
                // Italic 2, Underline 4, Strikeout 8. A combination such as Bold | Underline is
                // the value 5.
                return obj.ConvertEnumToEnum<System.Drawing.FontStyle, DNEnumFontStyle>();
            }

            /// <summary>Converts a DNEnumFontStyle instance into a FontStyle instance.</summary>
            internal static System.Drawing.FontStyle ToFontStyle(this DNEnumFontStyle obj)
            {
                // There are two ToFontStyle overloads in this class for DN types. This one returns
                // System.Drawing.FontStyle from the enum. The one taking DNWPFFontStyle returns
                // the WPF struct. Overload resolution picks by the argument type.
                return obj.ConvertEnumToEnum<DNEnumFontStyle, System.Drawing.FontStyle>();
            }


            /// <summary>Converts a HtmlElementInsertionOrientation instance into a DNEnumHtmlElementInsertionOrientation instance.</summary>
            internal static DNEnumHtmlElementInsertionOrientation ToDNEnumHtmlElementInsertionOrientation(this System.Windows.Forms.HtmlElementInsertionOrientation obj)
            {
                // DNEnumHtmlElementInsertionOrientation lists BeforeBegin through AfterEnd as 0 to
                // 3, in the order of the Forms enum.
                return obj.ConvertEnumToEnum<System.Windows.Forms.HtmlElementInsertionOrientation, DNEnumHtmlElementInsertionOrientation>();
            }

            /// <summary>Converts a DNEnumHtmlElementInsertionOrientation instance into a HtmlElementInsertionOrientation instance.</summary>
            internal static System.Windows.Forms.HtmlElementInsertionOrientation ToHtmlElementInsertionOrientation(this DNEnumHtmlElementInsertionOrientation obj)
            {
                // This is the reverse of the insertion orientation conversion.
                return obj.ConvertEnumToEnum<DNEnumHtmlElementInsertionOrientation, System.Windows.Forms.HtmlElementInsertionOrientation>();
            }


            /// <summary>Converts a WPF LogicalDirection instance into a DNEnumLogicalDirectionWPF instance.</summary>
            internal static DNEnumLogicalDirectionWPF ToDNEnumLogicalDirectionWPF(this System.Windows.Documents.LogicalDirection obj)
            {
                // LogicalDirection has only two members in WPF, and the DN enum must keep both for
                // the pair to round-trip.
                return obj.ConvertEnumToEnum<System.Windows.Documents.LogicalDirection, DNEnumLogicalDirectionWPF>();
            }

            /// <summary>Converts a DNEnumLogicalDirectionWPF instance into a WPF LogicalDirection instance.</summary>
            internal static System.Windows.Documents.LogicalDirection ToLogicalDirection(this DNEnumLogicalDirectionWPF obj)
            {
                // This is the reverse of the LogicalDirection conversion.
                return obj.ConvertEnumToEnum<DNEnumLogicalDirectionWPF, System.Windows.Documents.LogicalDirection>();
            }


            /// <summary>Converts a WPF TextWrapping instance into a DNEnumTextWrappingWPF instance.</summary>
            internal static DNEnumTextWrappingWPF ToDNEnumTextWrappingWPF(this System.Windows.TextWrapping obj)
            {
                // DNEnumTextWrappingWPF must match the WPF TextWrapping members for this
                // conversion.
                return obj.ConvertEnumToEnum<System.Windows.TextWrapping, DNEnumTextWrappingWPF>();
            }

            /// <summary>Converts a DNEnumTextWrappingWPF instance into a WPF TextWrapping instance.</summary>
            internal static System.Windows.TextWrapping ToTextWrapping(this DNEnumTextWrappingWPF obj)
            {
                // This is the reverse of the TextWrapping conversion.
                return obj.ConvertEnumToEnum<DNEnumTextWrappingWPF, System.Windows.TextWrapping>();
            }


                /// <summary>Converts a WPF TextAlignment instance into a DNEnumTextAlignmentWPF instance.</summary>
                internal static DNEnumTextAlignmentWPF ToDNEnumTextAlignmentWPF(this System.Windows.TextAlignment obj)
                {
                    // DNEnumTextAlignmentWPF must match the WPF TextAlignment members for this
                    // conversion.
                    return obj.ConvertEnumToEnum<System.Windows.TextAlignment, DNEnumTextAlignmentWPF>();
                }

                /// <summary>Converts a DNEnumTextAlignmentWPF instance into a WPF TextAlignment instance.</summary>
                internal static System.Windows.TextAlignment ToTextAlignment(this DNEnumTextAlignmentWPF obj)
                {
                    // This is the reverse of the TextAlignment conversion.
                    return obj.ConvertEnumToEnum<DNEnumTextAlignmentWPF, System.Windows.TextAlignment>();
                }


                /// <summary>Converts a WPF ScrollBarVisibility instance into a DNEnumScrollBarVisibilityWPF instance.</summary>
                internal static DNEnumScrollBarVisibilityWPF ToDNEnumScrollBarVisibilityWPF(this System.Windows.Controls.ScrollBarVisibility obj)
                {
                    // DNEnumScrollBarVisibilityWPF must match the WPF ScrollBarVisibility members.
                    return obj.ConvertEnumToEnum<System.Windows.Controls.ScrollBarVisibility, DNEnumScrollBarVisibilityWPF>();
                }

                /// <summary>Converts a DNEnumScrollBarVisibilityWPF instance into a WPF ScrollBarVisibility instance.</summary>
                internal static System.Windows.Controls.ScrollBarVisibility ToScrollBarVisibility(this DNEnumScrollBarVisibilityWPF obj)
                {
                    // This is the reverse of the ScrollBarVisibility conversion.
                    return obj.ConvertEnumToEnum<DNEnumScrollBarVisibilityWPF, System.Windows.Controls.ScrollBarVisibility>();
                }


                /// <summary>Converts a WPF Visibility instance into a DNEnumVisibilityWPF instance.</summary>
                internal static DNEnumVisibilityWPF ToDNEnumVisibilityWPF(this System.Windows.Visibility obj)
                {
                    // DNEnumVisibilityWPF must match the WPF Visibility members.
                    return obj.ConvertEnumToEnum<System.Windows.Visibility, DNEnumVisibilityWPF>();
                }

                /// <summary>Converts a DNEnumVisibilityWPF instance into a WPF Visibility instance.</summary>
                internal static System.Windows.Visibility ToVisibility(this DNEnumVisibilityWPF obj)
                {
                    // This is the reverse of the Visibility conversion.
                    return obj.ConvertEnumToEnum<DNEnumVisibilityWPF, System.Windows.Visibility>();
                }


            /// <summary>Converts a DragDropEffects instance into a DNEnumDragDropEffects instance.</summary>
            internal static DNEnumDragDropEffects ToDNEnumDragDropEffects(this System.Windows.Forms.DragDropEffects obj)
            {
                // DragDropEffects is a flags type that includes Scroll at the sign bit. Combined
                // values, including negative ones, are passed to the helper as a single value.
                return obj.ConvertEnumToEnum<System.Windows.Forms.DragDropEffects, DNEnumDragDropEffects>();
            }

            /// <summary>Converts a DNEnumDragDropEffects instance into a DragDropEffects instance.</summary>
            internal static System.Windows.Forms.DragDropEffects ToDragDropEffects(this DNEnumDragDropEffects obj)
            {
                // This is the reverse of the drag-drop conversion. A DN value carrying Scroll is
                // negative as an int, and it is handed on unchanged in form.
                return obj.ConvertEnumToEnum<DNEnumDragDropEffects, System.Windows.Forms.DragDropEffects>();
            }


            /// <summary>Converts a ImageLayout instance into a DNEnumImageLayout instance.</summary>
            internal static DNEnumImageLayout ToDNEnumImageLayout(this System.Windows.Forms.ImageLayout obj)
            {
                // The DN enum numbers None through Zoom as 0 to 4, following the Forms ImageLayout
                // order.
                return obj.ConvertEnumToEnum<System.Windows.Forms.ImageLayout, DNEnumImageLayout>();
            }

            /// <summary>Converts a DNEnumImageLayout instance into a ImageLayout instance.</summary>
            internal static System.Windows.Forms.ImageLayout ToImageLayout(this DNEnumImageLayout obj)
            {
                // This is the reverse of the ImageLayout conversion.
                return obj.ConvertEnumToEnum<DNEnumImageLayout, System.Windows.Forms.ImageLayout>();
            }


            /// <summary>Converts a BorderStyle instance into a DNEnumBorderStyle instance.</summary>
            internal static DNEnumBorderStyle ToDNEnumBorderStyle(this System.Windows.Forms.BorderStyle obj)
            {
                // The DN enum numbers None, FixedSingle and Fixed3D as 0 to 2.
                return obj.ConvertEnumToEnum<System.Windows.Forms.BorderStyle, DNEnumBorderStyle>();
            }

            /// <summary>Converts a DNEnumBorderStyle instance into a BorderStyle instance.</summary>
            internal static System.Windows.Forms.BorderStyle ToBorderStyle(this DNEnumBorderStyle obj)
            {
                // This is the reverse of the BorderStyle conversion.
                return obj.ConvertEnumToEnum<DNEnumBorderStyle, System.Windows.Forms.BorderStyle>();
            }


            /// <summary>Converts a FlatStyle instance into a DNEnumFlatStyle instance.</summary>
            internal static DNEnumFlatStyle ToDNEnumFlatStyle(this System.Windows.Forms.FlatStyle obj)
            {
                // The DN enum numbers Flat, Popup, Standard and System as 0 to 3.
                return obj.ConvertEnumToEnum<System.Windows.Forms.FlatStyle, DNEnumFlatStyle>();
            }

            /// <summary>Converts a DNEnumFlatStyle instance into a FlatStyle instance.</summary>
            internal static System.Windows.Forms.FlatStyle ToFlatStyle(this DNEnumFlatStyle obj)
            {
                // This is the reverse of the FlatStyle conversion.
                return obj.ConvertEnumToEnum<DNEnumFlatStyle, System.Windows.Forms.FlatStyle>();
            }


            /// <summary>Converts a ContentAlignment instance into a DNEnumContentAlignment instance.</summary>
            internal static DNEnumContentAlignment ToDNEnumContentAlignment(this System.Drawing.ContentAlignment obj)
            {
                // ContentAlignment is another value that the DN enum must mirror member for
                // member.
                return obj.ConvertEnumToEnum<System.Drawing.ContentAlignment, DNEnumContentAlignment>();
            }

            /// <summary>Converts a DNEnumContentAlignment instance into a ContentAlignment instance.</summary>
            internal static System.Drawing.ContentAlignment ToContentAlignment(this DNEnumContentAlignment obj)
            {
                // This is the reverse of the ContentAlignment conversion.
                return obj.ConvertEnumToEnum<DNEnumContentAlignment, System.Drawing.ContentAlignment>();
            }






            /// <summary>Converts a RightToLeft instance into a DNEnumRightToLeft instance.</summary>
            internal static DNEnumRightToLeft ToDNEnumRightToLeft(this System.Windows.Forms.RightToLeft obj)
            {
                // DNEnumRightToLeft must match the Forms RightToLeft members.
                return obj.ConvertEnumToEnum<System.Windows.Forms.RightToLeft, DNEnumRightToLeft>();
            }

            /// <summary>Converts a DNEnumRightToLeft instance into a RightToLeft instance.</summary>
            internal static System.Windows.Forms.RightToLeft ToRightToLeft(this DNEnumRightToLeft obj)
            {
                // This is the reverse of the RightToLeft conversion.
                return obj.ConvertEnumToEnum<DNEnumRightToLeft, System.Windows.Forms.RightToLeft>();
            }




            /// <summary>Converts a PictureBoxSizeMode instance into a DNEnumPictureBoxSizeMode instance.</summary>
            internal static DNEnumPictureBoxSizeMode ToDNEnumPictureBoxSizeMode(this System.Windows.Forms.PictureBoxSizeMode obj)
            {
                // DNEnumPictureBoxSizeMode must match the Forms PictureBoxSizeMode members.
                return obj.ConvertEnumToEnum<System.Windows.Forms.PictureBoxSizeMode, DNEnumPictureBoxSizeMode>();
            }

            /// <summary>Converts a DNEnumPictureBoxSizeMode instance into a PictureBoxSizeMode instance.</summary>
            internal static System.Windows.Forms.PictureBoxSizeMode ToPictureBoxSizeMode(this DNEnumPictureBoxSizeMode obj)
            {
                // This is the reverse of the PictureBoxSizeMode conversion.
                return obj.ConvertEnumToEnum<DNEnumPictureBoxSizeMode, System.Windows.Forms.PictureBoxSizeMode>();
            }








            /// <summary>Converts a WebBrowserRefreshOption instance into a DNEnumWebBrowserRefreshOption instance.</summary>
            internal static DNEnumWebBrowserRefreshOption ToDNEnumWebBrowserRefreshOption(this System.Windows.Forms.WebBrowserRefreshOption obj)
            {
                // DNEnumWebBrowserRefreshOption must match the Forms WebBrowserRefreshOption
                // members.
                return obj.ConvertEnumToEnum<System.Windows.Forms.WebBrowserRefreshOption, DNEnumWebBrowserRefreshOption>();
            }

            /// <summary>Converts a DNEnumWebBrowserRefreshOption instance into a WebBrowserRefreshOption instance.</summary>
            internal static System.Windows.Forms.WebBrowserRefreshOption ToWebBrowserRefreshOption(this DNEnumWebBrowserRefreshOption obj)
            {
                // This is the reverse of the refresh option conversion.
                return obj.ConvertEnumToEnum<DNEnumWebBrowserRefreshOption, System.Windows.Forms.WebBrowserRefreshOption>();
            }


            /// <summary>Converts a WebBrowserEncryptionLevel instance into a DNEnumWebBrowserEncryptionLevel instance.</summary>
            internal static DNEnumWebBrowserEncryptionLevel ToDNEnumWebBrowserEncryptionLevel(this System.Windows.Forms.WebBrowserEncryptionLevel obj)
            {
                // DNEnumWebBrowserEncryptionLevel must match the Forms WebBrowserEncryptionLevel
                // members.
                return obj.ConvertEnumToEnum<System.Windows.Forms.WebBrowserEncryptionLevel, DNEnumWebBrowserEncryptionLevel>();
            }

            /// <summary>Converts a DNEnumWebBrowserEncryptionLevel instance into a WebBrowserEncryptionLevel instance.</summary>
            internal static System.Windows.Forms.WebBrowserEncryptionLevel ToWebBrowserEncryptionLevel(this DNEnumWebBrowserEncryptionLevel obj)
            {
                // This is the reverse of the encryption level conversion.
                return obj.ConvertEnumToEnum<DNEnumWebBrowserEncryptionLevel, System.Windows.Forms.WebBrowserEncryptionLevel>();
            }


            /// <summary>Converts a WebBrowserReadyState instance into a DNEnumWebBrowserReadyState instance.</summary>
            internal static DNEnumWebBrowserReadyState ToDNEnumWebBrowserReadyState(this System.Windows.Forms.WebBrowserReadyState obj)
            {
                // DNEnumWebBrowserReadyState must match the Forms WebBrowserReadyState members.
                return obj.ConvertEnumToEnum<System.Windows.Forms.WebBrowserReadyState, DNEnumWebBrowserReadyState>();
            }

            /// <summary>Converts a DNEnumWebBrowserReadyState instance into a WebBrowserReadyState instance.</summary>
            internal static System.Windows.Forms.WebBrowserReadyState ToWebBrowserReadyState(this DNEnumWebBrowserReadyState obj)
            {
                // This is the reverse of the ready state conversion.
                return obj.ConvertEnumToEnum<DNEnumWebBrowserReadyState, System.Windows.Forms.WebBrowserReadyState>();
            }


            //convert System.Windows.Style to DNWPFStyle
            internal static DNWPFStyle ToDNWPFStyle(this System.Windows.Style obj)
            {
                // A new wrapper is built on every call, so two calls with the same Style give two
                // distinct DNWPFStyle objects. A null Style is passed straight to the constructor.
                return new DNWPFStyle(obj);
            }

            //convert DNWPFStyle to System.Windows.Style
            internal static System.Windows.Style ToStyle(this DNWPFStyle obj)
            {
                // Unwrapping reads the Style property. Calling this on a null DNWPFStyle throws
                // NullReferenceException, because the extension method runs and then dereferences
                // obj.
                return obj.Style;
            }
            //convert System.Windows.FontWeight to DNWPFFontWeight
            internal static DNWPFFontWeight ToDNWPFFontWeight(this System.Windows.FontWeight obj)
            {
                // FontWeight is a struct, so the argument can never be null here. Each call
                // creates a new wrapper.
                return new DNWPFFontWeight(obj);
            }

            //convert DNWPFFontWeight to System.Windows.FontWeight
            internal static System.Windows.FontWeight ToFontWeight(this DNWPFFontWeight obj)
            {
                // This reads the wrapped FontWeight back. A null wrapper throws on the property
                // access.
                return obj.FontWeight;
            }
    
            //convert System.Windows.FontStyle to DNWPFFontStyle
            internal static DNWPFFontStyle ToDNWPFFontStyle(this System.Windows.FontStyle obj)
            {
                // WPF FontStyle is a struct. Do not confuse it with System.Drawing.FontStyle,
                // which is handled by ToDNEnumFontStyle and ToDNEnumFontStyleX.
                return new DNWPFFontStyle(obj);
            }

            //convert DNWPFFontStyle to System.Windows.FontStyle
            internal static System.Windows.FontStyle ToFontStyle(this DNWPFFontStyle obj)
            {
                // This returns the WPF struct. The other ToFontStyle overloads return the
                // System.Drawing enum.
                return obj.FontStyle;
            }

            //convert System.Windows.FontStretch to DNWPFFontStretch
            internal static DNWPFFontStretch ToDNWPFFontStretch(this System.Windows.FontStretch obj)
            {
                // FontStretch is a struct, so no null case exists on input.
                return new DNWPFFontStretch(obj);
            }

            //convert DNWPFFontStretch to System.Windows.FontStretch
            internal static System.Windows.FontStretch ToFontStretch(this DNWPFFontStretch obj)
            {
                // A null wrapper throws when the property is read.
                return obj.FontStretch;
            }

            //convert System.Windows.Media.FontFamily to DNWPFFontFamily
            internal static DNWPFFontFamily ToDNWPFFontFamily(this System.Windows.Media.FontFamily obj)
            {
                // FontFamily is a reference type, and a null value reaches the DNWPFFontFamily
                // constructor unchanged.
                return new DNWPFFontFamily(obj);
            }

            //convert DNWPFFontFamily to System.Windows.Media.FontFamily
            internal static System.Windows.Media.FontFamily ToFontFamily(this DNWPFFontFamily obj)
            {
                // This returns the wrapped FontFamily. A null wrapper throws.
                return obj.FontFamily;
            }

            //convert System.Windows.Thickness to DNWPFThickness
            internal static DNWPFThickness ToDNWPFThickness(this System.Windows.Thickness obj)
            {
                // Thickness is a struct, so the wrapper holds its own copy of the four sides.
                return new DNWPFThickness(obj);
            }

            //convert DNWPFThickness to System.Windows.Thickness
            internal static System.Windows.Thickness ToThickness(this DNWPFThickness obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Thickness;
            }

            //convert System.Windows.Media.Brush to DNWPFBrush
            internal static DNWPFBrush ToDNWPFBrush(this System.Windows.Media.Brush obj)
            {
                // Brush is a reference type, and null is handed to the constructor as is.
                return new DNWPFBrush(obj);
            }

            //convert DNWPFBrush to System.Windows.Media.Brush
            internal static System.Windows.Media.Brush ToBrush(this DNWPFBrush obj)
            {
                // This returns the wrapped Brush. A null wrapper throws.
                return obj.Brush;
            }

            //convert System.Windows.Controls.SpellingError to DNWPFSpellingError
            internal static DNWPFSpellingError ToDNWPFSpellingError(this System.Windows.Controls.SpellingError obj)
            {
                // A SpellingError is passed to the wrapper constructor. Null goes through
                // unchanged.
                return new DNWPFSpellingError(obj);
            }

            //convert DNWPFSpellingError to System.Windows.Controls.SpellingError
            internal static System.Windows.Controls.SpellingError ToSpellingError(this DNWPFSpellingError obj)
            {
                // A null wrapper throws when the property is read.
                return obj.SpellingError;
            }

            //convert System.Windows.Documents.FlowDocument to DNWPFFlowDocument
            internal static DNWPFFlowDocument ToDNWPFFlowDocument(this System.Windows.Documents.FlowDocument obj)
            {
                // FlowDocument is a reference type, and null passes through to the constructor.
                return new DNWPFFlowDocument(obj);
            }

            //convert DNWPFFlowDocument to System.Windows.Documents.FlowDocument
            internal static System.Windows.Documents.FlowDocument ToFlowDocument(this DNWPFFlowDocument obj)
            {
                // A null wrapper throws when the property is read.
                return obj.FlowDocument;
            }

            //convert System.Windows.Documents.TextSelection to DNWPFTextSelection
            internal static DNWPFTextSelection ToDNWPFTextSelection(this System.Windows.Documents.TextSelection obj)
            {
                // TextSelection is passed to the wrapper constructor. Null passes through.
                return new DNWPFTextSelection(obj);
            }

            //convert DNWPFTextSelection to System.Windows.Documents.TextSelection
            internal static System.Windows.Documents.TextSelection ToTextSelection(this DNWPFTextSelection obj)
            {
                // A null wrapper throws when the property is read.
                return obj.TextSelection;
            }

            //convert System.Windows.Documents.TextPointer to DNWPFTextPointer
            internal static DNWPFTextPointer ToDNWPFTextPointer(this System.Windows.Documents.TextPointer obj)
            {
                // TextPointer is passed to the wrapper constructor. Null passes through.
                return new DNWPFTextPointer(obj);
            }

            //convert DNWPFTextPointer to System.Windows.Documents.TextPointer
            internal static System.Windows.Documents.TextPointer ToTextPointer(this DNWPFTextPointer obj)
            {
                // A null wrapper throws when the property is read.
                return obj.TextPointer;
            }


            //convert System.Windows.Point to DNWPFPoint
            internal static DNWPFPoint ToDNWPFPoint(this System.Windows.Point obj)
            {
                // WPF Point uses double coordinates. Do not mix it with the System.Drawing Point
                // wrapped by ToDNPoint.
                return new DNWPFPoint(obj);
            }

            //convert DNWPFPoint to System.Windows.Point
            internal static System.Windows.Point ToPoint(this DNWPFPoint obj)
            {
                // There are two ToPoint overloads. This one returns System.Windows.Point and the
                // other returns System.Drawing.Point.
                return obj.Point;
            }




            //convert System.Drawing.Font to DNFont
            internal static DNFont ToDNFont(this System.Drawing.Font obj)
            {
                // Font is a reference type, and null passes through to the DNFont constructor.
                return new DNFont(obj);
            }

            //convert DNFont to System.Drawing.Font
            internal static System.Drawing.Font ToFont(this DNFont obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Font;
            }

            //convert System.Drawing.FontStyle to DNEnumFontStyleX
            internal static DNEnumFontStyleX ToDNEnumFontStyleX(this System.Drawing.FontStyle obj)
            {
                // This wraps the Drawing FontStyle in an object, unlike ToDNEnumFontStyle, which
                // converts it to an enum value.
                return new DNEnumFontStyleX(obj);
            }

            //convert DNEnumFontStyleX to System.Drawing.FontStyle
            internal static System.Drawing.FontStyle ToFontStyle(this DNEnumFontStyleX obj)
            {
                // This reads back the Drawing FontStyle held by the wrapper object.
                return obj.FontStyle;
            }

            //convert System.Drawing.Color to DNColor
            internal static DNColor ToDNColor(this System.Drawing.Color obj)
            {
                // Color is a struct, so the input is never null.
                return new DNColor(obj);
            }

            //convert DNColor to System.Drawing.Color
            internal static System.Drawing.Color ToColor(this DNColor obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Color;
            }

            //convert System.Drawing.Image to DNImage
            internal static DNImage ToDNImage(this System.Drawing.Image obj)
            {
                // Image is a reference type, and null reaches the DNImage constructor unchanged.
                return new DNImage(obj);
            }

            //convert DNImage to System.Drawing.Image
            internal static System.Drawing.Image ToImage(this DNImage obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Image;
            }

            //convert System.Drawing.Point to DNPoint
            internal static DNPoint ToDNPoint(this System.Drawing.Point obj)
            {
                // Drawing Point uses int coordinates, and it is a struct that cannot be null.
                return new DNPoint(obj);
            }

            //convert DNPoint to System.Drawing.Point
            internal static System.Drawing.Point ToPoint(this DNPoint obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Point;
            }

            //convert System.Drawing.Bitmap to DNBitmap
            internal static DNBitmap ToDNBitmap(this System.Drawing.Bitmap obj)
            {
                // Bitmap derives from Image, but it gets its own wrapper type here rather than
                // DNImage.
                return new DNBitmap(obj);
            }

            //convert DNBitmap to System.Drawing.Bitmap
            internal static System.Drawing.Bitmap ToBitmap(this DNBitmap obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Bitmap;
            }

            //convert System.Drawing.Rectangle to DNRectangle
            internal static DNRectangle ToDNRectangle(this System.Drawing.Rectangle obj)
            {
                // Rectangle is an int-based struct.
                return new DNRectangle(obj);
            }

            //convert DNRectangle to System.Drawing.Rectangle
            internal static System.Drawing.Rectangle ToRectangle(this DNRectangle obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Rectangle;
            }

            //convert System.Drawing.RectangleF to DNRectangleF (float)
            internal static DNRectangleF ToDNRectangleF(this System.Drawing.RectangleF obj)
            {
                // RectangleF is the float counterpart of Rectangle, and it is kept in a separate
                // wrapper type.
                return new DNRectangleF(obj);
            }

            //convert DNRectangleF to System.Drawing.RectangleF (float)
            internal static System.Drawing.RectangleF ToRectangleF(this DNRectangleF obj)
            {
                // A null wrapper throws when the property is read.
                return obj.RectangleF;
            }

            //convert System.Drawing.Printing.Margins to BrasaTec.CommonUI.Printers.DNMargins
            internal static BrasaTec.CommonUI.Printers.DNMargins ToDNMargins(this System.Drawing.Printing.Margins obj)
            {
                // DNMargins lives in the Printers namespace, so it is written fully qualified.
                // Margins is a reference type, and null passes through.
                return new BrasaTec.CommonUI.Printers.DNMargins(obj);
            }

            //convert BrasaTec.CommonUI.Printers.DNMargins to System.Drawing.Printing.Margins
            internal static System.Drawing.Printing.Margins ToMargins(this BrasaTec.CommonUI.Printers.DNMargins obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Margins;
            }

            //convert System.Drawing.KnownColor to DNEnumKnownColorX
            internal static DNEnumKnownColorX ToDNEnumKnownColorX(this System.Drawing.KnownColor obj)
            {
                // This is the object-wrapper form of KnownColor. The enum form is
                // ToDNEnumKnownColor.
                return new DNEnumKnownColorX(obj);
            }

            //convert DNEnumKnownColorX to System.Drawing.KnownColor
            internal static System.Drawing.KnownColor ToKnownColor(this DNEnumKnownColorX obj)
            {
                // This returns the KnownColor held by the wrapper.
                return obj.KnownColor;
            }

            //convert System.Windows.Forms.ImageList to DNImageList
            internal static DNImageList ToDNImageList(this System.Windows.Forms.ImageList obj)
            {
                // ImageList is a reference type, and null reaches the constructor unchanged.
                return new DNImageList(obj);
            }

            //convert DNImageList to System.Windows.Forms.ImageList
            internal static System.Windows.Forms.ImageList ToImageList(this DNImageList obj)
            {
                // A null wrapper throws when the property is read.
                return obj.ImageList;
            }


            //convert System.Uri to DNUri
            internal static DNUri ToDNUri(this System.Uri obj)
            {
                // Uri is a reference type, and null passes through to the DNUri constructor.
                return new DNUri(obj);
            }

            //convert DNUri to System.Uri
            internal static System.Uri ToUri(this DNUri obj)
            {
                // A null wrapper throws when the property is read.
                return obj.Uri;
            }



        /*-----------------------------------------------------------------------------------------*/
    }
}
