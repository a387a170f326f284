using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SydaRio.DtmManager.Gui.Controls
{
	/// <summary>
	/// Control to provide binary data edit capabilities.
	/// </summary>
	public class HexEditTextView : System.Windows.Controls.Control
	{
		#region Private members

		private readonly HexEditControl _parent;
		private readonly CaretAdorner _caretAdorner;

		private Typeface _typeface;
		private Typeface _addressTypeFace;
		private Typeface _asciiTypeFace;

		private Size _referenceChar;
		private Size _addressReferenceChar;
		private Size _asciiReferenceChar;
		private int _bytesPerLine = 16;
		private int _nibblesPerLine = 32;

		private readonly CaretPos _caretPos;
		private readonly CaretPos _selectionStart;
		private bool _isSelecting;
		private string _nibbleFormat = "X1";
		private bool _isOverwrite;

		private ObservableCollection<Byte> _bytes;
		private VisualCollection _lineVisuals;

		// temporary state values for synching the dependancy property values with
		// the parent (for quicker access during redraw, maybe unnecessary)
		private bool _showAddress;
		private bool _showAscii;
		private int _addressWidthInBytes;
		private System.Text.Encoding _asciiEncoding;
		private FontFamily _addressFontFamily;
		private Brush _addressForeground;
		private double _addressFontSize;
		private FontFamily _asciiFontFamily;
		private Brush _asciiForeGround;
		private double _asciiFontSize;

		private bool _ignoreByteCollectionChangedEvent;

		#endregion

		#region Nested types

		class CaretPos
		{
			#region Properties

			public int Line { get; set; }

			public int Nibble { get; set; }

			#endregion

			#region Operators

			/// <summary>
			/// Compares fields directly, so either operand being null throws instead of returning
			/// false.
			/// </summary>
			public static bool operator ==(CaretPos a, CaretPos b)
			{
				return a.Nibble == b.Nibble && a.Line == b.Line;
			}

			public static bool operator !=(CaretPos a, CaretPos b)
			{
				return !(a == b);
			}


			public static bool operator <(CaretPos a, CaretPos b)
			{
				if (a.Line == b.Line)
					return a.Nibble < b.Nibble;

				return a.Line < b.Line;
			}

			public static bool operator >(CaretPos a, CaretPos b)
			{
				if (a.Line == b.Line)
					return a.Nibble > b.Nibble;

				return a.Line > b.Line;
			}

			public static bool operator >=(CaretPos a, CaretPos b)
			{
				return a > b || a == b;
			}

			public static bool operator <=(CaretPos a, CaretPos b)
			{
				return a < b || a == b;
			}

			#endregion

			#region Overrides of Object

			/// <summary>
			/// Returns a string that represents the current object.
			/// </summary>
			/// <returns>
			/// A string that represents the current object.
			/// </returns>
			/// <filterpriority>2</filterpriority>
			public override string ToString()
			{
				return string.Format(CultureInfo.InvariantCulture, "Line {0} / Nibble {1}", Line, Nibble);
			}

			/// <summary>
			/// Determines whether the specified object is equal to the current object.
			/// </summary>
			/// <returns>
			/// true if the specified object  is equal to the current object; otherwise, false.
			/// </returns>
			/// <param name="obj">The object to compare with the current object. </param>
			/// <filterpriority>2</filterpriority>
			public override bool Equals(object obj)
			{
				var pos = obj as CaretPos;
				if ((object)pos == null)
					return false;
				return pos.Line == Line && pos.Nibble == Nibble;
			}

			/// <summary>
			/// Serves as a hash function for a particular type. 
			/// </summary>
			/// <returns>
			/// A hash code for the current <see cref="T:System.Object"/>.
			/// </returns>
			/// <filterpriority>2</filterpriority>
			public override int GetHashCode()
			{
				// Positions with swapped values hash the same; equality still separates them.
				return Line ^ Nibble;
			}

			#endregion

			public CaretPos Clone()
			{
				return new CaretPos { Line = Line, Nibble = Nibble };
			}

			public void UpdateFrom(CaretPos caretPos)
			{
				Line = caretPos.Line;
				Nibble = caretPos.Nibble;
			}
		}

		class LineVisual : DrawingVisual
		{
			private readonly HexEditTextView _parentView;

			public LineVisual(HexEditTextView parentView, int line)
			{
				_parentView = parentView;
				Line = line;
				NeedsRender = true;
			}

			public int Line { get; private set; }

			public bool NeedsRender { get; set; }

			public void Render()
			{
				DrawingContext dc = RenderOpen();
				_parentView.RenderLine(dc, Line);
				dc.Close();
				NeedsRender = false;
			}
		}

		#endregion

		#region Constructors and public methods

		/// <summary>
		/// Inits a new instance of the <see cref="HexEditTextView"/> class.
		/// </summary>
		/// <param name="parent">The hexedit control which hosts the textview.</param>
		public HexEditTextView(HexEditControl parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			_parent = parent;
			_bytesPerLine = _parent.BytesPerLine;
			_nibblesPerLine = 2 * _bytesPerLine;

			_showAddress = true;
			_showAscii = true; 

			_caretPos = new CaretPos();
			_selectionStart = new CaretPos();
			_isSelecting = false;
			SetCaretPos(0, 0);


			// Create caret adorner (responsible for drawing caret and selection)
			_caretAdorner = new CaretAdorner(this);
			_caretAdorner.SnapsToDevicePixels = true;

			_bytes = new ObservableCollection<Byte>();

			_lineVisuals = new VisualCollection(this);

			_typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
			_referenceChar = Size.Empty;
			UpdateInfoProperties();
			CalculateReferenceChar();

			_isOverwrite = false;

			_ignoreByteCollectionChangedEvent = false;

			this.Focusable = false;
		}

		private void CalculateReferenceChar()
		{
			// Each reference size is the largest of its candidate glyphs, so every digit fits in a
			// fixed cell even with proportional fonts.
			double width = double.MinValue;
			double height = double.MinValue;
			string hexChars = "0123456789AaBbCcDdEeFf";

			for (int x = 0; x < hexChars.Length; ++x)
			{
				var c = hexChars[x];
				var formattedText = new FormattedText(c.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentUICulture, FlowDirection, _typeface, FontSize, Foreground);
				width = Math.Max(width, formattedText.Width);
				height = Math.Max(height, formattedText.Height);
			}
			_referenceChar = new Size(width, height);

			width = double.MinValue;
			height = double.MinValue;
			hexChars = "0123456789AaBbCcDdEeFf";

			for (int x = 0; x < hexChars.Length; ++x)
			{
				var c = hexChars[x];
				var formattedText = new FormattedText(c.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentUICulture, FlowDirection, _addressTypeFace, _addressFontSize, _addressForeground);
				width = Math.Max(width, formattedText.Width);
				height = Math.Max(height, formattedText.Height);
			}
			_addressReferenceChar = new Size(width, height);

			width = double.MinValue;
			height = double.MinValue;

			// 0 - 255 on each line
			for (int i = 0x0; i <= 0xff; ++i)
			{
				var formattedText = new FormattedText(GetAsciiChar((byte)i), CultureInfo.CurrentUICulture, FlowDirection, _asciiTypeFace, _asciiFontSize, _asciiForeGround);

				// handle special chars which are not printable characters
				width = Math.Max(width, formattedText.Width);
				height = Math.Max(height, formattedText.Height);
			}

			_asciiReferenceChar = new Size(width, height);
		}

		/// <summary>
		/// Call when byte array has changed. Needed to hook up collection changed event
		/// and try to update caret position.
		/// </summary>
		public void HandleBytesChanged()
		{
			if (_bytes != null)
			{
				_bytes.CollectionChanged -= HandleBytesCollectionChanged;
			}

			_bytes = _parent.InternalBytes ?? new ObservableCollection<byte>();
			_bytes.CollectionChanged += HandleBytesCollectionChanged;

			// The address digit count follows the hex length of the byte count, with at least two
			// digits; e.g. 300 bytes is "12c", so three digits.
			string addressWidth = _bytes.Count.ToString("x2");
			_addressWidthInBytes = addressWidth.Length;

			_lineVisuals.Clear();
			InvalidateMeasure();
			InvalidateVisual();
		}


		#endregion

		#region Overrides

		/// <summary>
		/// This methods ensures the visual presenter requests the control to load as many hex lines
		/// as are needed to fill the viewport width of its scrollcontainer (HexEditControl) and deletes obsolete lines.
		/// </summary>
		/// <param name="arrangeBounds">The render size.</param>
		/// <returns>The actual render size.</returns>
		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			Rect arrangeRect = new Rect(_parent.ScrollViewer.HorizontalOffset, _parent.ScrollViewer.VerticalOffset, _parent.ScrollViewer.ViewportWidth, _parent.ScrollViewer.ViewportHeight);

			// calculate how many lines will fit
			var lineHeight = GetLineHeight();
			// Only the lines intersecting the scroll viewport get a LineVisual; one extra line
			// covers a partially visible line at the bottom. Example: viewport top 45, height 100,
			// line height 20 gives first line 2 and 6 visible lines.
			int firstVisibleLine = (int)(arrangeRect.Top / lineHeight);
			int visibleLines = (int)(arrangeRect.Height / lineHeight) + 1;
			// The visible count is capped by the total line count so no visuals are created for
			// lines past the data.
			visibleLines = Math.Min(GetLineCount(), visibleLines);

			// get lines which are paint relevant, which need update
			// and which we must add to the visual child collection
			var linesToDelete = _lineVisuals
						.OfType<LineVisual>()
						.Where(it => it.Line < firstVisibleLine || it.Line >= firstVisibleLine + visibleLines)
						.ToList();

			var linesToAdd = new List<LineVisual>();

			// Existing visuals for lines still in view are kept, so only newly exposed lines need
			// rendering.
			for (int i = firstVisibleLine; i < (firstVisibleLine+visibleLines); i++)
			{
				if (!_lineVisuals.OfType<LineVisual>().Any(it => it.Line == i))
				{
					linesToAdd.Add(new LineVisual(this, i));
				}
			}

			// add and delete from linevisuals. parent will rearrange if needed because self reported DesiredSize might differ now
			foreach (var lineVisual in linesToDelete)
			{
				_lineVisuals.Remove(lineVisual);
			}
			foreach (var lineVisual in linesToAdd)
			{
				_lineVisuals.Add(lineVisual);
			}

			return arrangeBounds;
		}

		/// <summary>
		/// Returns the child at the specified index.
		/// </summary>
		/// <returns>
		/// The child.
		/// </returns>
		/// <param name="index">The index of the child to return. </param>
		protected override Visual GetVisualChild(int index)
		{
			return _lineVisuals[index];
		}

		/// <summary>
		/// Gets the number of visual child elements within this element.
		/// </summary>
		/// <returns>The number of visual child elements for this element.</returns>
		protected override int VisualChildrenCount
		{
			get { return _lineVisuals.Count; }
		}


		private void HandleBytesCollectionChanged(Object sender, NotifyCollectionChangedEventArgs args)
		{
			if (_ignoreByteCollectionChangedEvent)
			{
				// do not let it cause unintended loop
				return;
			}

			// A Reset carries no item ranges, so all line visuals are dropped and recreated on the
			// next arrange.
			if (args.Action == NotifyCollectionChangedAction.Reset)
			{
				_lineVisuals.Clear();
			}
			else
			{
				if (args.OldItems != null)
				{
					// lines of old items need rerender
					for (int i = 0; i < args.OldItems.Count; i++)
					{
						// Only lines already present as visuals are marked; lines not yet created
						// are rendered when ArrangeOverride adds them.
						int removedLine = GetLineIndex(args.OldStartingIndex + i);
						foreach (LineVisual lineVisual in _lineVisuals.OfType<LineVisual>().Where(it => it.Line >= removedLine))
						{
							lineVisual.NeedsRender = true;
						}
					}
				}

				if (args.NewItems != null)
				{
					// lines of new items need rerender
					for (int i = 0; i < args.NewItems.Count; i++)
					{
						int insertedLine = GetLineIndex(args.NewStartingIndex + i);
						foreach (LineVisual lineVisual in _lineVisuals.OfType<LineVisual>().Where(it => it.Line >= insertedLine))
						{
							lineVisual.NeedsRender = true;
						}
					}
				}
			}

			if (args.Action == NotifyCollectionChangedAction.Add ||
			    args.Action == NotifyCollectionChangedAction.Remove ||
			    args.Action == NotifyCollectionChangedAction.Reset)
			{
				// update caret pos whenever content changed
				if (GetNibbleIndex(_caretPos) >= GetNibbleCount())
				{
					if (GetNibbleCount() == 0)
					{
						_caretPos.Line = 0;
						_caretPos.Nibble = 0;
					}
					else if (IsOverwriteMode())
					{
						_caretPos.UpdateFrom(GetNibbleIndex(GetNibbleCount() - 1));
					}
					else
					{
						_caretPos.UpdateFrom(GetNibbleIndex(GetNibbleCount()));
					}
				}

				EndSelecting();
				UpdateCaret();
				InvalidateMeasure();
			}

			InvalidateVisual();
		}

		private int GetLineIndex(int byteIndex)
		{
			return byteIndex / _bytesPerLine;
		}

		/// <summary>
		/// This method handles changes to certain dependency properties and reacts accordingly
		/// </summary>
		/// <param name="args">Property changed event args</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
		{
			base.OnPropertyChanged(args);

			// inherited rendering properties 

			if ((args.Property == FontFamilyProperty) ||
			    (args.Property == FontStyleProperty) ||
			    (args.Property == FontWeightProperty) ||
			    (args.Property == FontStretchProperty) ||
			    (args.Property == FontSizeProperty) ||
			    (args.Property == FlowDirectionProperty) ||
			    (args.Property == ForegroundProperty))
			{
				RecreateTypeFace();
			}
		}

		private void RecreateTypeFace()
		{
			_typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
			_addressTypeFace = new Typeface(_addressFontFamily, FontStyles.Normal,
				FontWeights.Normal, FontStretches.Normal);
			_asciiTypeFace = new Typeface(_asciiFontFamily, FontStyles.Normal,
				FontWeights.Normal, FontStretches.Normal);

			CalculateReferenceChar();
			_lineVisuals.Clear();
			InvalidateMeasure();
			InvalidateVisual();
		}


		/// <summary>
		/// This method updates the display. It is only called if the request is issued by parent control.
		/// </summary>
		/// <param name="drawingContext"></param>
		protected override void OnRender(DrawingContext drawingContext)
		{
			Rect backgroundRect = new Rect(0, 0, ActualWidth, ActualHeight);
			drawingContext.DrawRectangle(Background, null, backgroundRect);

			foreach (var lineVisual in _lineVisuals.OfType<LineVisual>())
			{
				if (lineVisual.NeedsRender)
				{
					lineVisual.Render();
				}
			}
		}

		private void RenderLine(DrawingContext drawingContext, int line)
		{
			int byteCount = _bytes.Count*2;

			Rect lineRect = new Rect(0, line*GetLineHeight(), ActualWidth, GetLineHeight());
			drawingContext.DrawRectangle(Background, null, lineRect);

			if (_showAddress)
			{
				Rect addressRect = GetAddressRect(line);

				string format = string.Format("x{0}", _addressWidthInBytes);
				// The address is the offset of the line's first byte, padded with leading zeros to
				// the width computed in HandleBytesChanged.
				string addressText = (line * _bytesPerLine).ToString(format);

				for (int i = 0; i < addressText.Length; ++i)
				{
					double addressOffsetY = (GetLineHeight() - _addressReferenceChar.Height)/2;
					FormattedText nibbleFormattedText = new FormattedText(addressText.Substring(i, 1), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, _addressTypeFace, _addressFontSize, _addressForeground);
					drawingContext.DrawText(nibbleFormattedText, new Point(addressRect.Left + i*_addressReferenceChar.Width, addressOffsetY + addressRect.Top));
				}
			}

			for (int nibble = 0; nibble < _nibblesPerLine; nibble++)
			{
				// The last line may be partial, so nibbles beyond the data are skipped.
				if (GetNibbleIndex(line, nibble) < byteCount)
				{
					var value = GetNibbleValue(line, nibble);

					var nibbleFormattedText = new FormattedText(value.ToString(_nibbleFormat), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, _typeface, FontSize, Foreground);
					Rect nibbleRect = GetNibbleRect(line, nibble);
					drawingContext.DrawText(nibbleFormattedText, nibbleRect.TopLeft);
				}
			}

			if (_showAscii)
			{
				Rect asciiTextRect = GetAsciiRect(line);
				int lineStartIndex = line*_bytesPerLine;
				int lineEndIndex = Math.Min(lineStartIndex + _bytesPerLine, _bytes.Count);
				for (int i = lineStartIndex; i < lineEndIndex; ++i)
				{
					var byteValue = _bytes[i];
					var asciiChar = GetAsciiChar(byteValue);
					var charFormattedText = new FormattedText(asciiChar, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, _asciiTypeFace, _asciiFontSize, _asciiForeGround);

					// Each character is centred horizontally in its fixed-width cell and
					// vertically in the line.
					double xOffset = (_asciiReferenceChar.Width - charFormattedText.Width)/2;
					double yOffset = (GetLineHeight() - _asciiReferenceChar.Height)/2;

					drawingContext.DrawText(charFormattedText, new Point(xOffset + asciiTextRect.X + (i - lineStartIndex)*_asciiReferenceChar.Width, yOffset + asciiTextRect.Top));
				}
			}
		}

		private string GetAsciiChar(byte b)
		{
			if (_asciiEncoding == null)
			{
				_asciiEncoding = (System.Text.Encoding) Encoding.ASCII.Clone();
				_asciiEncoding.DecoderFallback = new DecoderReplacementFallback(".");
			}

			// non-printable chars. length of string returned in this branch
			// should be equal to the length of one char returned from ascii encoder below
			if (b < 0x20)
			{
				return ".";
			}

			return _asciiEncoding.GetString(new byte[]
			                                   	{
			                                   		b
			                                   	});
		}

		private Rect GetAsciiRect(int line)
		{
			Rect lastNibbleRect = GetNibbleRect(line, _nibblesPerLine);

			if (_showAscii)
			{
				// The text column starts one character width after the right edge of the nibble
				// slot past the last digit, leaving a gap after the hex area.
				return new Rect(lastNibbleRect.Right + _referenceChar.Width, line*GetLineHeight(), _bytesPerLine*_asciiReferenceChar.Width, GetLineHeight());
			}
			else
			{
				return new Rect(lastNibbleRect.Right, line * GetLineHeight(), 0, GetLineHeight());
			}
		}

		private double GetLineHeight()
		{
			// The line height is the tallest of the visible columns' reference characters.
			var height = _referenceChar.Height;

			if (_showAddress)
			{
				height = Math.Max(height, _addressReferenceChar.Height);
			}
			if (_showAscii)
			{
				height = Math.Max(height, _asciiReferenceChar.Height);
			}
			return height;
		}

		private Rect GetAddressRect(int line)
		{
			if (_showAddress)
			{
				// The address column is the address digits plus two hex character widths of
				// padding.
				return new Rect(0, line * GetLineHeight(), (_addressWidthInBytes * _addressReferenceChar.Width) + (2 * _referenceChar.Width), GetLineHeight());
			}
			else
			{
				return new Rect(0, line * GetLineHeight(), 0, GetLineHeight());
			}
		}

		private byte GetNibbleValue(int line, int nibble)
		{
			int byteIndex = line*_bytesPerLine;
			byteIndex += nibble/2;

			if (byteIndex >= _bytes.Count)
			{
				throw new IndexOutOfRangeException();
			}

			byte value = _bytes[byteIndex];

			if (nibble%2 != 0) // uneven nibbles return tailing nibble
			{
				return (byte) (value & 0x0F);
			}
			else // even nibbles return initial nibble
			{
				return (byte) ((value & 0xF0) >> 4);
			}
		}

		private Rect GetNibbleRect(int line, int nibble)
		{
			double offset = GetAddressRect(line).Right;

			int count = nibble/2;
			// Each byte takes three character widths (two digits plus a gap), and a low nibble
			// sits one width right of the high one. Example with width 8 and address width 50:
			// nibble 5 is at 50 + 2*24 + 8 = 106.
			double xOffset = offset + (count*_referenceChar.Width*3) + (nibble%2*_referenceChar.Width);
			double yOffset = line*GetLineHeight();
			double heightOffset = (GetLineHeight() - _referenceChar.Height)/2;
			return new Rect(xOffset, yOffset + heightOffset, _referenceChar.Width, _referenceChar.Height);
		}

		private Rect GetNibbleRect(int nibble)
		{
			int line = nibble/_nibblesPerLine;
			nibble = nibble%_nibblesPerLine;
			return GetNibbleRect(line, nibble);
		}

		private int GetNibbleCount(int line)
		{
			int lineCount = GetLineCount();
			// Line must be within 0 to GetLineCount()-1; an empty buffer still has one line.
			if (line < 0 || line >= lineCount)
			{
				throw new IndexOutOfRangeException();
			}

			if (line == (lineCount - 1))
			{
				// The last line holds the remainder of nibbles; a remainder of zero means it is
				// full. Example: 20 bytes at 16 per line give 40 nibbles, so the last line has 8.
				int mod = GetNibbleCount()%_nibblesPerLine;
				return mod != 0 ? mod : _nibblesPerLine;
			}
			else
			{
				return _nibblesPerLine;
			}
		}

		private int GetNibbleIndex(int line, int nibble)
		{
			return (line*_nibblesPerLine) + nibble;
		}

		/// <summary>
		/// Converts an absolute nibble index to a line/nibble pair; the index one past the end is
		/// kept on the last line as Nibble = nibbles-on-that-line rather than wrapping to the next
		/// line. Example with 16 bytes per line and 32 nibbles total: index 32 gives Line 0 /
		/// Nibble 32, not Line 1 / Nibble 0.
		/// </summary>
		private CaretPos GetNibbleIndex(int nibble)
		{
			// For an empty buffer this branch is taken with nibble 0, and the decrement makes it
			// -1, so the result is Line 0 / Nibble 0 only because -1/32 and -1%32 are both
			// truncated toward zero in C#.
			if (nibble == GetNibbleCount())
			{
				nibble--;
				var line = nibble/_nibblesPerLine;
				nibble = nibble%_nibblesPerLine;
				return new CaretPos
				{
					Line = line,
					Nibble = nibble + 1
				};
			}
			else
			{
				var line = nibble/_nibblesPerLine;
				nibble = nibble%_nibblesPerLine;
				return new CaretPos
				{
					Line = line,
					Nibble = nibble
				};
			}
		}

		private int GetLineCount()
		{
			// An empty buffer counts as one line so there is always a row to place the caret on
			// and measure.
			if (_bytes.Count == 0)
			{
				return 1;
			}

			int lineCount = _bytes.Count/_bytesPerLine;

			if (_bytes.Count%_bytesPerLine > 0)
				++lineCount;

			return lineCount;
		}

		/// <summary>
		/// This method returns the dimensions of the rendered control. 
		/// </summary>
		/// <param name="constraint">Available size for the control. Not necessarily equal to this.DesiredSize!</param>
		/// <returns>Required size of control. Limited by available size in parents</returns>
		protected override Size MeasureOverride(Size constraint)
		{
			double width = GetAsciiRect(0).Right;
			double height = GetLineCount() * GetLineHeight();

			// minimum dimensions to show control
			double desiredWidth = Math.Max(width, _referenceChar.Width * 3);
			height = Math.Max(height, GetLineHeight());

			return new Size(Math.Min(desiredWidth, constraint.Width), Math.Min(height, constraint.Height));
		}


		internal void UpdateCaret()
		{
			var caretSize = _referenceChar.Height;
			Point caretOrigin = CalculateCaretPos();
			Geometry selectionGeometry = null;

			// create selection geometry if needed
			if (_caretPos != _selectionStart)
			{
				// sort selection coords
				CaretPos selStart = _caretPos > _selectionStart ? _selectionStart.Clone() : _caretPos.Clone();
				CaretPos selEnd = _caretPos > _selectionStart ? _caretPos.Clone() : _selectionStart.Clone();

				// The selection end is exclusive, so one nibble is subtracted and converted back
				// to line/nibble; this keeps a selection ending at the start of a line from
				// drawing a rectangle on that following line.
				int nibbleEnd = GetNibbleIndex(selEnd.Line, selEnd.Nibble);
				nibbleEnd -= 1;
				selEnd = GetNibbleIndex(nibbleEnd); // chain two converts - to fix coords in case they are outside of bytes

				// build selection geometry as a combined geometry from all lines and nibbles
				PathGeometry combinedGeometry = new PathGeometry();

				for (int line = selStart.Line; line <= selEnd.Line; line++)
				{
					int nibbleStart = (line == selStart.Line) ? selStart.Nibble : 0;
					// Lines between the first and last selected lines run to GetNibbleCount(line),
					// whose rect lies one nibble past the last digit, so the highlight spans the
					// whole line including the gap after the last byte.
					int lineNibbleEnd = (line == selEnd.Line) ? selEnd.Nibble : GetNibbleCount(line);

					Rect rectStart = GetNibbleRect(line, nibbleStart);
					Rect rectEnd = GetNibbleRect(line, lineNibbleEnd);
					// The rectangle runs from the top-left of the first nibble to the bottom-right
					// of the last one, so both end nibbles are fully covered.
					Rect combinedRect = new Rect(rectStart.TopLeft, rectEnd.BottomRight);
					combinedGeometry.AddGeometry(new RectangleGeometry(combinedRect));
				}

				selectionGeometry = combinedGeometry;
			}

			// The overwrite caret covers a whole digit; the insert caret is a system-width bar.
			double caretWidth = IsOverwriteMode() ? _referenceChar.Width : SystemParameters.CaretWidth;
			// The caret is hidden while a selection exists, without keyboard focus, or when the
			// parent is read-only.
			var caretVisible = _parent.IsKeyboardFocusWithin && !_parent.IsReadOnly && _caretPos == _selectionStart;
			var caretPos = new Rect(caretOrigin, new Size(caretWidth, caretSize));
			_caretAdorner.Update(caretVisible, caretPos, selectionGeometry, _parent.Background, _parent.CaretBrush,
				_parent.SelectionBrush, _parent.SelectionOpacity);
		}

		private Point CalculateCaretPos()
		{
			if (_bytes.Count == 0)
			{
				return GetNibbleRect(0).TopLeft;
			}

			int nibble = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);

			// A caret one past the last nibble is drawn at the right edge of the last digit, since
			// no rect exists for it.
			if (nibble >= GetNibbleCount())
			{
				return GetNibbleRect(nibble - 1).TopRight;
			}
			else
			{
				return GetNibbleRect(nibble).TopLeft;
			}
		}

		/// <summary>
		/// Called when mouse left button pressed. Set selection endpoints to caret position.
		/// </summary>
		/// <param name="args">Mouse event args.</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs args)
		{
			base.OnMouseLeftButtonDown(args);

			if (GetNibbleCount() == 0)
			{
				// control is probably empty
				SetCaretPos(0, 0);
				return;
			}

			var mousePos = args.MouseDevice.GetPosition(this);
			int line;
			int nibble;
			GetCaretPosFromMousePos(mousePos, out line, out nibble);
			SetCaretPos(line, nibble);
			UpdateCaret();
			ScrollCaretIntoView();
			if (!_parent.IsKeyboardFocusWithin) _parent.Focus();

			// Capture keeps mouse moves flowing to OnMouseMove while dragging outside the control.
			GetMouseCapture();

			// start selecting or or end selecting (select nothing)
			if (!IsSelecting())
			{
				StartSelecting();
			}
			else
			{
				EndSelecting();
				UpdateCaret();
				StartSelecting();
			}

			args.Handled = true;
		}

		private void GetMouseCapture()
		{
			// Capture and the outside-release handler are added only once; a second add would need
			// a second removal.
			if (Mouse.Captured != null && Mouse.Captured.Equals(this))
					return;

			// this was necessary for the OnMouseMove to handle the event
			// when the mouse moved outside the HexEditControl area while dragging
			Mouse.AddPreviewMouseUpOutsideCapturedElementHandler(this, OnPreviewMouseUpOutsideCapturedElement);
			Mouse.Capture(this);
		}

		private void ReleaseMouseCapture()
		{
			// The outside-release handler is removed only when this element holds capture,
			// matching the way GetMouseCapture adds it.
			if (Mouse.Captured != null && Mouse.Captured.Equals(this))
			{
				Mouse.RemovePreviewMouseUpOutsideCapturedElementHandler(this, OnPreviewMouseUpOutsideCapturedElement);
				Mouse.Capture(null);
			}
		}

		private void OnPreviewMouseUpOutsideCapturedElement(Object sender, MouseButtonEventArgs args)
		{
			ReleaseMouseCapture();
		}

		/// <summary>
		/// Called when mouse moves across the editor. Also handles outside window moves.
		/// Used to update selection when selecting.
		/// </summary>
		/// <param name="args">Mouse event args.</param>
		protected override void OnMouseMove(MouseEventArgs args)
		{
			base.OnMouseMove(args);

			if (this.IsSelecting() && args.LeftButton.HasFlag(MouseButtonState.Pressed))
			{
				var mousePos = args.MouseDevice.GetPosition(this);
				Rect visibleRect = new Rect(
					_parent.ScrollViewer.HorizontalOffset,
					_parent.ScrollViewer.VerticalOffset,
					_parent.ScrollViewer.ViewportWidth,
					_parent.ScrollViewer.ViewportHeight);

				// Dragging past an edge scrolls one line vertically or two character widths
				// horizontally, and the mouse point is clamped to the new viewport edge so the
				// selection follows the scroll.
				if (!visibleRect.Contains(mousePos))
				{
					// scroll
					if (mousePos.Y > visibleRect.Bottom)
					{
						double newOffset = _parent.ScrollViewer.VerticalOffset;
						newOffset += GetLineHeight();
						newOffset = Math.Min(newOffset, _parent.ScrollViewer.ExtentHeight - _parent.ScrollViewer.ViewportHeight);
						_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
						mousePos.Y = newOffset + _parent.ScrollViewer.ViewportHeight;
					}
					if (mousePos.Y < visibleRect.Top)
					{
						double newOffset = _parent.ScrollViewer.VerticalOffset;
						newOffset -= GetLineHeight();
						newOffset = Math.Max(newOffset, 0);
						_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
						mousePos.Y = newOffset;
					}
					if (mousePos.X > visibleRect.Right)
					{
						double newOffset = _parent.ScrollViewer.HorizontalOffset;
						newOffset += (2*_referenceChar.Width);
						newOffset = Math.Min(newOffset, _parent.ScrollViewer.ExtentWidth - _parent.ScrollViewer.ViewportWidth);
						_parent.ScrollViewer.ScrollToHorizontalOffset(newOffset);
						mousePos.X = newOffset + _parent.ScrollViewer.ViewportWidth;
					}
					if (mousePos.X < visibleRect.Left)
					{
						double newOffset = _parent.ScrollViewer.HorizontalOffset;
						newOffset -= (2*_referenceChar.Width);
						newOffset = Math.Max(newOffset, 0);
						_parent.ScrollViewer.ScrollToHorizontalOffset(newOffset);
						mousePos.X = newOffset;
					}
				}

				int line;
				int nibble;
				GetCaretPosFromMousePos(mousePos, out line, out nibble);
				SetCaretPos(line, nibble);

				// These are references to the caret and anchor objects, so the adjustments below
				// change the selection endpoints themselves to byte boundaries.
				var leftCoords = _caretPos >= _selectionStart ? _selectionStart : _caretPos;
				var rightCoords = _caretPos >= _selectionStart ? _caretPos : _selectionStart;

				if (leftCoords.Nibble%2 > 0)
					--leftCoords.Nibble;
				if (rightCoords.Nibble%2 > 0)
					++rightCoords.Nibble;

				UpdateCaret();
			}
		}

		/// <summary>
		/// Called when mouse left button released. Reset any mouse capture.
		/// </summary>
		/// <param name="e">Mouse event args.</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);

			ReleaseMouseCapture();

			if (_caretPos == _selectionStart)
			{
				EndSelecting();
			}
		}

		/// <summary>
		/// Helper for moving caret.
		/// </summary>
		/// <param name="mousePos">Mouse position to calculate from.</param>
		/// <param name="line">Absolute line from top.</param>
		/// <param name="nibble">Line relative nibble (0 - left, _nibblesPerLine-1 - rightmost).</param>
		private void GetCaretPosFromMousePos(Point mousePos, out int line, out int nibble)
		{
			double xPos = mousePos.X;
			double yPos = mousePos.Y;

			// Lines below the data map to the last line.
			line = (int) (yPos/GetLineHeight());
			var lineCount = GetLineCount();

			if (line >= lineCount)
			{
				line = lineCount - 1;
			}

			int xMax = 0;
			int xMin = GetNibbleCount(line);
			nibble = xMin - 1;
			// In insert mode on the last line the default is the slot after the last nibble, so
			// clicking right of the data places the caret for appending.
			if (!IsOverwriteMode() && line == lineCount - 1)
			{
				nibble = xMin;
			}

			// Scanning right to left leaves the leftmost nibble whose right edge is at or right of
			// the mouse X.
			for (int i = xMin - 1; i >= xMax; i--)
			{
				Rect bounds = GetNibbleRect(line, i);
				if (xPos <= bounds.Right)
				{
					nibble = i;
				}
			}
		}


		/// <summary>
		/// Help! Something key was pressed, please process it!
		/// </summary>
		/// <param name="args">Key event args.</param>
		/// <param name="isReadOnly">Flag if control is readonly</param>
		public void ProcessPreviewKeyDown(KeyEventArgs args, bool isReadOnly)
		{
			var shift = args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift);
			var control = args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control);
			var modifiers = args.KeyboardDevice.Modifiers != ModifierKeys.None;

			if (args.Key == Key.Insert)
			{
				if (isReadOnly) return;
				if (!modifiers)
				{
					// Toggle insert/overwrite mode
					EndSelecting();
					// Toggles the mode; overwrite also changes the caret to a full-character block
					// in UpdateCaret.
					_isOverwrite ^= true;
					if (IsOverwriteMode())
					{
						// in case of nibble at the end simply set cursor to previous nibble
						int nibbleIndex = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);
						// Switching to overwrite while the caret is after the last nibble pulls it
						// back onto that nibble; an empty buffer leaves the caret at 0.
						if(nibbleIndex>0 && nibbleIndex >= GetNibbleCount() && GetNibbleCount() > 0)
						{
							nibbleIndex = GetNibbleCount() - 1;			
							SetCaretPos(GetNibbleIndex(nibbleIndex));
						}
					}
					UpdateCaret();
					return;
				}
			}
			else if (args.Key == Key.Left)
			{
				ProcessLeftKey(shift);
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.Right)
			{
				ProcessRightKey(shift);
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.Up)
			{
				ProcessUpKey(shift);
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.Down)
			{
				ProcessDownKey(shift);
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.Back)
			{
				if (isReadOnly) return;
				ProcessBackKey();
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.Delete)
			{
				if (isReadOnly) return;
				ProcessDeleteKey();
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.Home)
			{
				ProcessHomeKey(control, shift);
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.End)
			{
				ProcessEndKey(control, shift);
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.PageDown)
			{
				ProcessPageDownKey(shift);
				args.Handled = true;
				return;
			}
			else if (args.Key == Key.PageUp)
			{
				ProcessPageUpKey(shift);
				args.Handled = true;
				return;
			}
		}

		private void ProcessPageUpKey(bool shift)
		{
			var newOffset = _parent.ScrollViewer.VerticalOffset;
			if (!shift && IsSelecting())
			{
				// move caret to selection start
				_caretPos.UpdateFrom(_caretPos < _selectionStart ? _caretPos : _selectionStart);
				EndSelecting();

				var caretPos = CalculateCaretPos();
				if (caretPos.Y + GetLineHeight() > _parent.ScrollViewer.ViewportHeight + _parent.ScrollViewer.VerticalOffset)
				{
					// adjust scrollviewer offset to scroll caret into view
					newOffset = caretPos.Y + GetLineHeight() - _parent.ScrollViewer.ViewportHeight;
					_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
				}
				else if (caretPos.Y < _parent.ScrollViewer.VerticalOffset)
				{
					// adjust scrollviewer offset to scroll caret into view
					newOffset = caretPos.Y;
					_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
				}
			}
			else if (shift && !IsSelecting())
			{
				// start selecting
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble) % 2) == 1)
				{
					Move(-1, false);
				}
				StartSelecting();
			}

			// Page moves are whole visible lines: the view scrolls by that many line heights and
			// the caret moves by the same number of lines.
			var visibleLines = (int)(_parent.ScrollViewer.ViewportHeight / GetLineHeight());
			var relativeScroll = visibleLines*GetLineHeight();
			newOffset -= relativeScroll;

			_parent.ScrollViewer.ScrollToVerticalOffset(Math.Max(newOffset, 0));
			MoveUp(visibleLines, false);
		}

		private void ProcessPageDownKey(bool shift)
		{
			var newOffset = _parent.ScrollViewer.VerticalOffset;
			if (!shift && IsSelecting())
			{
				// move caret to selection start
				_caretPos.UpdateFrom(_caretPos > _selectionStart ? _caretPos : _selectionStart);
				EndSelecting();

				var caretPos = CalculateCaretPos();
				if (caretPos.Y + GetLineHeight() > _parent.ScrollViewer.ViewportHeight + _parent.ScrollViewer.VerticalOffset)
				{
					// adjust scrollviewer offset to scroll caret into view
					newOffset = caretPos.Y + GetLineHeight() - _parent.ScrollViewer.ViewportHeight;
					_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
				}
				else if (caretPos.Y < _parent.ScrollViewer.VerticalOffset)
				{
					// adjust scrollviewer offset to scroll caret into view
					newOffset = caretPos.Y;
					_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
				}
			}
			else if (shift && !IsSelecting())
			{
				// start selecting
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble)%2) == 1)
				{
					Move(-1, false);
				}
				StartSelecting();
			}

			var visibleLines = (int) (_parent.ScrollViewer.ViewportHeight/GetLineHeight());
			var relativeScroll = visibleLines*GetLineHeight();
			newOffset += relativeScroll;

			var maxOffset = _parent.ScrollViewer.ExtentHeight - _parent.ScrollViewer.ViewportHeight;
			_parent.ScrollViewer.ScrollToVerticalOffset(Math.Min(newOffset, maxOffset));
			MoveDown(visibleLines, false);
		}

		private void ProcessEndKey(bool control, bool shift)
		{
			if (GetNibbleCount() == 0)
				return;

			if (!shift && IsSelecting())
			{
				EndSelecting();
				UpdateCaret();
			}
			else if (shift && !IsSelecting())
			{
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble) % 2) == 1)
				{
					Move(-1, false);
				}
				StartSelecting();
			}

			if (control)
			{
				// set to last nibble in all lines
				// simulated overwrite mode (stay at last nibble)
				var nibble = IsOverwriteMode() ? GetNibbleCount() - 1 : GetNibbleCount();
				SetCaretPos(GetNibbleIndex(nibble));
				ScrollCaretIntoView();
				UpdateCaret();
				return;
			}

			// The slot past the last nibble is used while selecting, or in insert mode on the last
			// line; otherwise End stays on the last nibble.
			if (IsSelecting() || (!IsOverwriteMode() && (_caretPos.Line == GetLineCount() - 1)))
			{
				SetCaretPos(_caretPos.Line, GetNibbleCount(_caretPos.Line));
			}
			else if (GetNibbleCount(_caretPos.Line) > 0)
			{
				// simulated overwrite mode - stay at last nibble
				SetCaretPos(_caretPos.Line, GetNibbleCount(_caretPos.Line) - 1);
			}

			UpdateCaret();
		}

		private void ProcessHomeKey(bool control, bool shift)
		{
			if (!shift && IsSelecting())
			{
				EndSelecting();
				UpdateCaret();
			}
			else if (shift && !IsSelecting())
			{
				// Home moves forward to the next byte boundary before anchoring, so the anchor
				// covers the whole current byte when selecting backwards.
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble)%2) == 1)
				{
					Move(1, false);
				}
				StartSelecting();
			}

			if (control)
			{
				// set to first nibble in all lines
				var nibble = 0;
				SetCaretPos(GetNibbleIndex(nibble));
				ScrollCaretIntoView();
				UpdateCaret();
				return;
			}

			SetCaretPos(_caretPos.Line, 0);
			UpdateCaret();
		}

		private void ProcessDeleteKey()
		{
			// delete key responsibilities
			// * if sel -> remove sel
			// * if 1st nibble -> remove byte of nibble
			// * if 2nd nibble -> nothing happens
			// handled by remove byte, not move nibble!
			if (_selectionStart != _caretPos)
			{
				RemoveSelectedBytes();
				return;
			}

			if (!IsOverwriteMode())
			{
				int nibbleIndex = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);
				int byteIndex = GetByteIndexOfNibble(nibbleIndex);
				bool hiNibble = ((nibbleIndex)%2 == 0);

				if (byteIndex < _bytes.Count)
				{
					_parent.RemoveByte(byteIndex);
					// Deleting from a low nibble removes the whole byte and then steps back one
					// nibble so the caret lands on a high nibble.
					if (!hiNibble)
					{
						Move(-1, true);
					}
					else
					{
						UpdateCaret();
					}
				}
			}
		}

		private void ProcessBackKey()
		{
			// backspace responsibilities
			// * if sel -> remove sel
			// * if 1st nibble -> previous byte, then remove
			// * if 2st nibble -> move caret to first, set nibble to 0
			if (_selectionStart != _caretPos)
			{
				RemoveSelectedBytes();
				return;
			}

			if (!IsOverwriteMode())
			{
				int nibbleIndex = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);
				int byteIndex = GetByteIndexOfNibble(nibbleIndex);
				bool hiNibble = ((nibbleIndex)%2 == 0);
				// On a high nibble the caret moves back one whole byte before the previous byte is
				// removed, so it ends on the high nibble of the byte that now sits where the
				// removed one was.
				if (hiNibble && byteIndex > 0)
				{
					Move(-2, true);
					_parent.RemoveByte(byteIndex - 1);
				}
				else if (!hiNibble)
				{
					// set nibble to 0
					byte newValue = GetByteValue(byteIndex);
					string newValueString = newValue.ToString("X2");
					// Backspace on a low nibble clears the high hex digit and keeps the low one;
					// e.g. 0x5A becomes 0x0A and the caret steps back onto that byte's high
					// nibble.
					newValueString = "0" + (newValueString.Substring(1, 1));
					if (byte.TryParse(newValueString, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out newValue))
					{
						_parent.UpdateByte(byteIndex, newValue);
						Move(-1, true);
					}
				}
			}
		}

		private void MoveDown(int count = 1, bool scrollCaretIntoView = true)
		{
			// The count is clamped so the caret never goes past the last line.
			count = Math.Min(count, GetLineCount() - (_caretPos.Line + 1));
			Move(_nibblesPerLine * count, scrollCaretIntoView);
		}

		private void MoveUp(int count = 1, bool scrollCaretIntoView = true)
		{
			// The count is clamped so the caret never goes above line 0.
			count = Math.Min(count, _caretPos.Line);
			Move(_nibblesPerLine * -1 * count, scrollCaretIntoView);
		}



		private void ProcessUpKey(bool shift)
		{
			// selection start before processing
			if (!shift && IsSelecting())
			{
				// move caret to selection start
				_caretPos.UpdateFrom(_caretPos < _selectionStart ? _caretPos : _selectionStart);
				EndSelecting();
			}
			else if (shift && !IsSelecting())
			{
				// start selecting
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble) % 2) == 1)
				{
					Move(-1, false);
				}
				StartSelecting();
			}

			MoveUp(1, true);
		}

		private void ProcessDownKey(bool shift)
		{
			if (!shift && IsSelecting())
			{
				// move caret to selection end
				_caretPos.UpdateFrom(_caretPos > _selectionStart ? _caretPos : _selectionStart);
				EndSelecting();
			}
			else if (shift && !IsSelecting())
			{
				// start selecting
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble) % 2) == 1)
				{
					Move(-1, false);
				}
				StartSelecting();
			}

			MoveDown(1, true);
		}

		private void Move(int count, bool scrollCaretIntoView)
		{
			int index = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);
			int maxNibbleIndex = GetNibbleCount();
			index += count;

			if (index < 0)
				index = 0;
			if (index > maxNibbleIndex)
				index = maxNibbleIndex;
			// In overwrite mode the caret may not rest past the last nibble unless a selection is
			// being extended, so an 8-byte buffer (16 nibbles) caps the index at 15 instead of 16;
			// an empty buffer keeps index 0.
			if (IsOverwriteMode() && !IsSelecting() && (index >= maxNibbleIndex && maxNibbleIndex > 0))
			{
				// simulated overwrite mode (stay at last nibble
				index = maxNibbleIndex - 1;
			}

			SetCaretPos(GetNibbleIndex(index));
			if (scrollCaretIntoView)
				ScrollCaretIntoView();
			UpdateCaret();
		}

		private void ProcessRightKey(bool shift)
		{
			// calculate selection orientation and only press shift if not selecting - else always uncheck it.
			if (!shift && !IsSelecting())
			{
				Move(1, true);
			}
			else if (!shift && IsSelecting())
			{
				// set caret to right selection position
				CaretPos selectionEnd = _selectionStart > _caretPos ? _selectionStart : _caretPos;

				// overwrite mode last nibble special case:
				if (IsOverwriteMode() && selectionEnd.Nibble >= GetNibbleCount(selectionEnd.Line) && GetNibbleCount(selectionEnd.Line) > 0)
				{
					// keep the 1 character selection instead of removing it
					selectionEnd.Nibble--;
				}
				SetCaretPos(selectionEnd);
				EndSelecting();
				ScrollCaretIntoView();
				UpdateCaret();
			}
			else if (shift && IsSelecting())
			{
				// While selecting, shift+arrow moves a whole byte (two nibbles) so the selection
				// grows by bytes.
				Move(2, true);
			}
			else if (shift && !IsSelecting())
			{
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble) % 2) == 1)
				{
					Move(-1, false);
				}
				StartSelecting();
				Move(2, true);
			}
		}

		private int GetNibbleCount()
		{
			return _bytes.Count*2;
		}

		private void ProcessLeftKey(bool shift)
		{
			// calculate selection orientation and only press shift if not selecting - else always uncheck it.
			if (!shift && !IsSelecting())
			{
				Move(-1, true);
			}
			else if (!shift && IsSelecting())
			{
				// set caret to left selection position
				CaretPos selectionStart = _selectionStart < _caretPos ? _selectionStart : _caretPos;
				SetCaretPos(selectionStart);
				EndSelecting();
				ScrollCaretIntoView();
				UpdateCaret();
			}
			else if (shift && IsSelecting())
			{
				Move(-2, true);
			}
			else if (shift && !IsSelecting())
			{
				// When starting a leftward selection from a low nibble the anchor moves to the
				// following byte boundary, so the byte under the caret is included.
				if ((GetNibbleIndex(_caretPos.Line, _caretPos.Nibble) % 2) == 1)
				{
					Move(1, false);
				}
				StartSelecting();
				Move(-2, true);
			}
		}

		private void ScrollCaretIntoView()
		{
			// is caret off bottom?
			var caretPos = CalculateCaretPos();
			if (caretPos.Y + GetLineHeight() > _parent.ScrollViewer.ViewportHeight + _parent.ScrollViewer.VerticalOffset)
			{
				// adjust scrollviewer offset to scroll caret into view
				double newOffset = caretPos.Y + GetLineHeight() - _parent.ScrollViewer.ViewportHeight;
				_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
			}
			// is caret off top?
			else if (caretPos.Y < _parent.ScrollViewer.VerticalOffset)
			{
				// adjust scrollviewer offset to scroll caret into view
				double newOffset = caretPos.Y;
				_parent.ScrollViewer.ScrollToVerticalOffset(newOffset);
			}

			// is caret off right?
			int currentIndex = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);
			// The horizontal margin depends on the nibble: a high nibble keeps the whole byte and
			// its gap visible to the right, a low nibble keeps its high digit visible to the left.
			var caretRight = currentIndex%2 == 0 ? 3*_referenceChar.Width : 2*_referenceChar.Width;
			var elementLeft = currentIndex%2 == 0 ? _referenceChar.Width : 2*_referenceChar.Width;


			if (caretPos.X + caretRight > _parent.ScrollViewer.ViewportWidth + _parent.ScrollViewer.HorizontalOffset)
			{
				double newOffset = caretPos.X + caretRight - _parent.ScrollViewer.ViewportWidth;
				_parent.ScrollViewer.ScrollToHorizontalOffset(Math.Min(newOffset, _parent.ScrollViewer.ExtentWidth - _parent.ScrollViewer.ViewportWidth));
			}
			else if (caretPos.X - elementLeft < _parent.ScrollViewer.HorizontalOffset)
			{
				double newOffset = caretPos.X - elementLeft;
				_parent.ScrollViewer.ScrollToHorizontalOffset(Math.Max(newOffset, 0));
			}
		}

		/// <summary>
		/// Handle basic text input.
		/// </summary>
		/// <param name="args">Keyboard event args</param>
		public void ProcessTextInput(TextCompositionEventArgs args)
		{
			args.Handled = true;

			if (_selectionStart != _caretPos)
			{
				ProcessTextInputSelectionMode(args);
				return;
			}

			if (IsOverwriteMode() && _bytes.Count > 0)
			{
				ProcessTextInputOverwriteMode(args);
				return;
			}
			ProcessTextInputInsertMode(args);
		}

		private void ProcessTextInputSelectionMode(TextCompositionEventArgs args)
		{
			byte newCharValue;
			// A trailing "0" is appended so a single typed digit parses as a full byte; only the
			// parse result is checked here, to reject non-hex input before the selection is
			// deleted.
			if (!byte.TryParse(string.Format(CultureInfo.InvariantCulture, "{0}0", args.Text), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out newCharValue))
			{
				// entered char was not in [0-9A-F]
				return;
			}

			// remove selected characters and treat as inserted at first selected
			RemoveSelectedBytes();
			ProcessTextInputInsertMode(args);
		}

		private void RemoveSelectedBytes()
		{
			// Selection endpoints are sorted first because the caret may sit before or after the
			// anchor depending on drag or key direction; the end is exclusive, hence the decrement
			// before converting to byte indices.
			int nibbleStart = _caretPos > _selectionStart ? GetNibbleIndex(_selectionStart) : GetNibbleIndex(_caretPos);
			int nibbleEnd = _caretPos > _selectionStart ? GetNibbleIndex(_caretPos) : GetNibbleIndex(_selectionStart);
			--nibbleEnd;

			int byteIndexStart = GetByteIndexOfNibble(nibbleStart);
			int byteIndexEnd = GetByteIndexOfNibble(nibbleEnd);

			// The flag suppresses HandleBytesCollectionChanged while the removal runs, so that
			// handler cannot clamp the caret or end the selection before the caret is placed at
			// the start of the removed range here.
			_ignoreByteCollectionChangedEvent = true;
			_parent.RemoveBytes(byteIndexStart, (byteIndexEnd - byteIndexStart) + 1);
			EndSelecting();
			SetCaretPos(GetNibbleIndex(nibbleStart));
			_ignoreByteCollectionChangedEvent = false;
			foreach (var lineVisual in _lineVisuals.OfType<LineVisual>())
				lineVisual.NeedsRender = true;

			InvalidateMeasure();
			InvalidateVisual();

			UpdateCaret();
		}

		private int GetNibbleIndex(CaretPos caretPos)
		{
			return GetNibbleIndex(caretPos.Line, caretPos.Nibble);
		}

		private bool IsOverwriteMode()
		{
			return _isOverwrite;
		}

		private void ProcessTextInputInsertMode(TextCompositionEventArgs args)
		{

			if (string.IsNullOrEmpty(args.Text) || args.Text.Length != 1)
			{
				return;
			}

			int nibbleIndex = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);
			int byteIndex = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble)/2;
			// new byte's hibyte
			if (nibbleIndex%2 == 0)
			{
				byte newCharValue;
				// A high-nibble keystroke inserts a new byte with the typed digit in the high half
				// and 0 in the low half; e.g. "C" inserts 0xC0 and the caret moves to its low
				// nibble.
				if (byte.TryParse(string.Format(CultureInfo.InvariantCulture, "{0}0", args.Text), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out newCharValue))
				{
					_parent.InsertByte(byteIndex, newCharValue);
					Move(1, true);
				}
			}
			else
			{
				// modify existing byte lobyte
				byte newByteValue = GetByteValue(byteIndex);
				// The low nibble is typed into an existing byte by keeping its high hex digit and
				// appending the new one; e.g. byte 0xA0 with input "7" becomes 0xA7.
				if (byte.TryParse(string.Format("{0}{1}", newByteValue.ToString("X2").Substring(0, 1), args.Text), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out newByteValue))
				{
					_parent.UpdateByte(byteIndex, newByteValue);
					Move(1, true);
				}
			}
		}

		private byte GetByteValue(int byteIndex)
		{
			return _bytes[byteIndex];
		}

		private int GetByteIndexOfNibble(int nibble)
		{
			return nibble/2;
		}

		private void ProcessTextInputOverwriteMode(TextCompositionEventArgs args)
		{
			if (string.IsNullOrEmpty(args.Text) || args.Text.Length != 1)
			{
				return;
			}

			// Overwrite input is routed here only when bytes exist, so this branch is not reached
			// from ProcessTextInput.
			if (GetNibbleCount() == 0)
			{
				// inserting is the same if there are no nibbles
				ProcessTextInputInsertMode(args);
			}

			int nibbleIndex = GetNibbleIndex(_caretPos.Line, _caretPos.Nibble);
			if (nibbleIndex >= GetNibbleCount())
			{
				nibbleIndex = GetNibbleCount() - 1;
				SetCaretPos(GetNibbleIndex(nibbleIndex));
			}
			int byteIndex = GetByteIndexOfNibble(nibbleIndex);
			// An even nibble index is the high (left) hex digit of its byte, odd is the low digit.
			bool hibyte = ((nibbleIndex)%2 == 0);
			byte newByteValue = GetByteValue(byteIndex);
			string byteString = newByteValue.ToString("X2");
			if (hibyte)
			{
				byteString = args.Text + byteString.Substring(1, 1);
			}
			else
			{
				byteString = byteString.Substring(0, 1) + args.Text;
			}
			if (byte.TryParse(byteString, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out newByteValue))
			{
				_parent.UpdateByte(byteIndex, newByteValue);
				Move(1, true);
			}
		}

		/// <summary>
		/// Updates the caret display after keyboard focus was lost.
		/// </summary>
		public void ProcessLostKeyboardFocus()
		{
			UpdateCaret();
		}

		/// <summary>
		/// Used if parent control notifies a change in bytes per line dependancy
		/// property.
		/// </summary>
		public void HandleBytesPerLineChanged()
		{
			// view must manually recalc all visuals, etc.
			_bytesPerLine = _parent.BytesPerLine;
			_nibblesPerLine = 2*_bytesPerLine;
			// Old caret positions do not map to the new layout, so the caret returns to the start.
			SetCaretPos(0, 0);
			// other changes can be handled like "size changed"
			_lineVisuals.Clear();
			InvalidateMeasure();
			InvalidateVisual();
			UpdateCaret();
		}

		/// <summary>
		/// Used if parent control notifies a change in info dependancy properties.
		/// </summary>
		public void UpdateInfoProperties()
		{
			_showAddress = _parent.ShowAddress;
			_showAscii = _parent.ShowAscii;
			_addressFontFamily = _parent.AddressFontFamily ?? FontFamily;
			// Zero or negative sizes and null fonts or brushes fall back to the control's own
			// inherited values.
			_addressFontSize = _parent.AddressFontSize > 0 ? _parent.AddressFontSize : FontSize;
			_addressForeground = _parent.AddressForeground ?? Foreground;
			_asciiFontFamily = _parent.AsciiFontFamily ?? FontFamily;
			_asciiFontSize = _parent.AsciiFontSize > 0 ? _parent.AsciiFontSize : FontSize;
			_asciiForeGround = _parent.AsciiForeground ?? Foreground;

			_lineVisuals.Clear();
			RecreateTypeFace();
			InvalidateMeasure();
			InvalidateVisual();
			UpdateCaret();
		}

		private void SetCaretPos(int line, int nibble)
		{
			_caretPos.Line = line;
			_caretPos.Nibble = nibble;

			// Without an active selection the anchor follows the caret, which keeps the selection
			// empty.
			if (!_isSelecting)
			{
				_selectionStart.Line = _caretPos.Line;
				_selectionStart.Nibble = _caretPos.Nibble;
			}
		}

		private void SetCaretPos(CaretPos caretPos)
		{
			SetCaretPos(caretPos.Line, caretPos.Nibble);
		}

		private void StartSelecting()
		{
			// only move start if not selecting
			if (!_isSelecting)
			{
				_selectionStart.Line = _caretPos.Line;
				_selectionStart.Nibble = _caretPos.Nibble;
			}
			_isSelecting = true;
		}

		private void EndSelecting()
		{
			_selectionStart.Line = _caretPos.Line;
			_selectionStart.Nibble = _caretPos.Nibble;
			_isSelecting = false;
		}

		private bool IsSelecting()
		{
			return _isSelecting;
		}

		/// <summary>
		/// Help, I want to copy something to my clipboard!
		/// </summary>
		public void Copy()
		{
			int nibbleStart = _caretPos > _selectionStart ? GetNibbleIndex(_selectionStart) : GetNibbleIndex(_caretPos);
			int nibbleEnd = _caretPos > _selectionStart ? GetNibbleIndex(_caretPos) : GetNibbleIndex(_selectionStart);

			// The selection end is exclusive, so one nibble is removed before converting to a byte
			// index; bytes are copied as space-separated two-digit uppercase hex.
			--nibbleEnd;

			int byteIndexStart = GetByteIndexOfNibble(nibbleStart);
			int byteIndexEnd = GetByteIndexOfNibble(nibbleEnd);

			StringBuilder sb = new StringBuilder();
			for(int i=byteIndexStart; i<= byteIndexEnd; ++i)
			{
				sb.Append(_bytes[i].ToString("X2"));
				sb.Append(" ");
			}

			Clipboard.SetText(sb.ToString().Trim());
		}

		/// <summary>
		/// Help, I want to cut something to my clipboard!
		/// </summary>
		public void Cut(bool isReadOnly)
		{
			Copy();

			if(!isReadOnly)
				RemoveSelectedBytes();
		}

		/// <summary>
		/// Help, I want to paste something from the clipboard!
		/// </summary>
		public void Paste()
		{
			if (!Clipboard.ContainsText())
				return;

			try
			{
				StringBuilder strippedString = new StringBuilder();
				string rawString = Clipboard.GetText();
				for (int i = 0; i < rawString.Length; ++i)
				{
					var c = rawString[i];
					if (!char.IsControl(c) && !char.IsWhiteSpace(c))
						strippedString.Append(c);
				}

				// odd nibble count
				if (strippedString.Length % 2 > 0)
							return;

				var newBytes = new byte[strippedString.Length/2];

				// hex format
				for (int i = 0; i < newBytes.Length; ++i)
				{
					byte newByteValue;
					// Each pair of remaining characters becomes one byte; any non-hex pair aborts
					// the paste before anything is changed, so a paste is all-or-nothing.
					if (!byte.TryParse(string.Format(CultureInfo.InvariantCulture, "{0}{1}", strippedString[2 * i], strippedString[2 * i + 1]), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out newByteValue))
							return;
					
					newBytes[i] = newByteValue;
				}

				// now update ui with new bytes
				// remove any selected byte and set selection to caret position
				if (_selectionStart != _caretPos)
				{
					RemoveSelectedBytes();
					EndSelecting();
				}

				// The same suppression applies during insertion so the caret is moved by exactly
				// the pasted length (two nibbles per byte) instead of being reset by the
				// collection change handler.
				_ignoreByteCollectionChangedEvent = true;
				int insPos = GetByteIndexOfNibble(GetNibbleIndex(_caretPos));
				_parent.InsertBytes(insPos, newBytes);
				Move(newBytes.Length * 2, true);
				_ignoreByteCollectionChangedEvent = false;
				foreach (var lineVisual in _lineVisuals.OfType<LineVisual>())
					lineVisual.NeedsRender = true;
				InvalidateMeasure();
				InvalidateVisual();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Help, can I paste something from the clipboard?
		/// </summary>
		public bool CanPaste()
		{
			if (!Clipboard.ContainsText())
				return false;

				// each char needs to be one of a,b,c,d,e,f,0,1,2,3,4,5,6,7,8,9
				return Clipboard.GetText().All(c => char.IsWhiteSpace(c) || char.IsControl(c) || (Uri.IsHexDigit(c)));
		}

		/// <summary>
		/// Help, can I copy something to the clipboard?
		/// </summary>
		public bool CanCopy()
		{
			return _selectionStart != _caretPos;
		}

		/// <summary>
		/// Help, can I cut something to the clipboard?
		/// </summary>
		public bool CanCut()
		{
			return CanCopy();
		}

		#endregion

		

	}


}
