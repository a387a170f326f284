#if CBX200CONFIG || CBX300CONFIG || CBX400CONFIG

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SydaRio.DtmManager.Gui.Controls
{
    internal class IpEditTextView : Control
    {
        private readonly IpEditControl mParent;
        private readonly CaretAdorner mCaretAdorner;
        private readonly CaretPos mCaretPos;
        private readonly CaretPos mSelectionStart;
        private readonly ObservableCollection<string> mFields;
        private readonly SectionInfo[] mSectionInfos;
        private FormattedText mDot;
        private Typeface mTypeface;

        private bool mIgnoreUpdates;

        public IpEditTextView(IpEditControl parent)
        {
            if (parent == null) throw new ArgumentNullException("parent");

            mParent = parent;

            mCaretAdorner = new CaretAdorner(this) { SnapsToDevicePixels = true };

            mSectionInfos = new SectionInfo[4];

            mCaretPos = new CaretPos();
            mSelectionStart = new CaretPos();
            mTypeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            mDot = new FormattedText(".", CultureInfo.CurrentUICulture, FlowDirection, mTypeface, FontSize, Foreground);

            mFields = new ObservableCollection<string>();

            Focusable = false;

        }



        public ObservableCollection<string> Fields
        {
            get { return mFields; }
        }

        public void UpdateFields(string[] fields)
        {
            if (mIgnoreUpdates) return;

            mFields.Clear();
            foreach (var s in fields)
            {
                mFields.Add(s);
            }

            InvalidateVisual();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            if (args.Property == FontFamilyProperty ||
                args.Property == FontStyleProperty ||
                args.Property == FontWeightProperty ||
                args.Property == FontStretchProperty ||
                args.Property == FontSizeProperty ||
                args.Property == FlowDirectionProperty ||
                args.Property == ForegroundProperty)
            {
                RecreateTypeFace();
                
            }
        }

        private void RecreateTypeFace()
        {
            mTypeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            mDot = new FormattedText(".", CultureInfo.CurrentUICulture, FlowDirection, mTypeface, FontSize, Foreground);
            InvalidateMeasure();
        }


        private void RecalcFields()
        {
            RecalcFields(mFields, mSectionInfos);
        }

        private void RecalcFields(IList<string> values, IList<SectionInfo> sectionInfos)
        {


            for (int i = 0; i < 4; i++)
            {

                double w = 0;
                double h = 0;

                var sectionInfo = new SectionInfo();

                var s = values[i];
                for (int j = 0; j < s.Length; j++)
                {
                    char c = s[j];
                    FormattedText formattedCharacter = new FormattedText(c.ToString(CultureInfo.CurrentUICulture), CultureInfo.CurrentUICulture,
                                                           FlowDirection, mTypeface, FontSize, Foreground);
                    var character = new CharacterInfo();
                    character.Character = formattedCharacter;
                    character.Size = new Size(formattedCharacter.Width, formattedCharacter.Height);
                    w += formattedCharacter.Width;
                    h = Math.Max(h, formattedCharacter.Height);
                    sectionInfo.Text.Add(character);
                }

                sectionInfo.Size = new Size(w, h);
                sectionInfos[i] = sectionInfo;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (mFields.Count != 4) return;

            RecalcFields();


            double w = ActualWidth;
            double h = ActualHeight;

            drawingContext.DrawRectangle(Background, null, new Rect(0, 0, w, h));

            double y = Math.Max(0, (h - mDot.Height) / 2);
            double dw = mDot.Width;

            double dotTotalWidth = mDot.Width * 3;
            double itw = (w - dotTotalWidth) / 4;
            double tw = w / 4;
            for (int i = 1; i < 4; i++)
            {
                double x = tw * i - dw / 2;
                drawingContext.DrawText(mDot, new Point(x, y));
            }

            for (int i = 0; i < 4; i++)
            {
                SectionInfo sectionInfo = mSectionInfos[i];

                double x = tw * i;
                x += (itw - sectionInfo.Size.Width) / 2;

                Rect sectionRect = new Rect(x, y, 0, 0);
                foreach (var character in sectionInfo.Text)
                {
                    Point p = new Point(x, y);
                    drawingContext.DrawText(character.Character, p);
                    character.RenderedRect = new Rect(p, character.Size);
                    x += character.Size.Width;
                    double sectionWidth = sectionRect.Width + character.RenderedRect.Width;
                    double sectionHeight = Math.Max(sectionRect.Height, character.RenderedRect.Height);
                    sectionRect = new Rect(sectionRect.Left, sectionRect.Top, sectionWidth, sectionHeight);
                }

                if (sectionRect.Height < 0.001)
                    sectionRect.Height = mDot.Height;

                sectionInfo.RenderedRect = sectionRect;
            }


            UpdateCaret();

        }

        internal void UpdateCaret()
        {
            if (mSectionInfos == null) return;



            if (mCaretPos.Field < 0 || mSectionInfos.Length <= mCaretPos.Field) return;

            if (mSectionInfos[mCaretPos.Field] == null ||
                              mSectionInfos[mCaretPos.Field].Text == null)
                return;

            double caretPosX;
            double caretPosY;
            double caretHeight;

            double caretWidth = SystemParameters.CaretWidth;

            bool hasFocus = mParent.IsKeyboardFocusWithin;

            if (mParent.IsReadOnly && !mParent.IsReadOnlyCaretVisible)
                hasFocus = false;

            CalculatePosition(mCaretPos, out caretPosX, out caretPosY, out caretHeight);

            Rect caretRect = new Rect(caretPosX, caretPosY, caretWidth, caretHeight);

            if(mCaretPos != mSelectionStart)
            {
                CalculatePosition(mSelectionStart, out caretPosX, out caretPosY, out caretHeight);

                RectangleGeometry rectGeo;

                if (caretRect.X > caretPosX)
                    rectGeo = new RectangleGeometry(new Rect(caretPosX, caretPosY, caretRect.X - caretPosX, caretHeight));
                else
                    rectGeo = new RectangleGeometry(new Rect(caretRect.X, caretPosY,  caretPosX - caretRect.X, caretHeight));

                mCaretAdorner.Update(hasFocus, caretRect, rectGeo, mParent.Background, mParent.CaretBrush, mParent.SelectionBrush, mParent.SelectionOpacity);
            }
            else
            {
                mCaretAdorner.Update(hasFocus, caretRect, null, mParent.Background, mParent.CaretBrush, mParent.SelectionBrush, mParent.SelectionOpacity);
            }

        }

        private void CalculatePosition(CaretPos pos, out double caretPosX, out double caretPosY, out double caretHeight)
        {
            var selected = mSectionInfos[pos.Field];
            if (selected.Text.Count > 0)
            {
                if (pos.Char >= selected.Text.Count)
                {
                    caretPosX = selected.Text.Last().RenderedRect.Right;
                    caretHeight = selected.Text.Last().RenderedRect.Height;
                }
                else
                {
                    caretPosX = selected.Text[pos.Char].RenderedRect.Left;
                    caretHeight = selected.Text[pos.Char].RenderedRect.Height;
                }
            }
            else
            {
                caretPosX = selected.RenderedRect.Left;
                caretHeight = selected.RenderedRect.Height;
            }
            caretPosY = selected.RenderedRect.Top;
            if (caretHeight - (int)caretHeight > 0)
            {
                caretHeight = (int)caretHeight;
                caretPosY += 1;
            }
        }

        internal void ProcessTextInput(TextCompositionEventArgs args)
        {
            args.Handled = true;

            if (string.IsNullOrEmpty(args.Text))
                return;

            mIgnoreUpdates = true;
            try
            {
                bool updateTextView = RemoveSelectedText();

                var res = mFields[mCaretPos.Field].Insert(mCaretPos.Char, args.Text);

                byte dummy;
                if (byte.TryParse(res, NumberStyles.None, CultureInfo.CurrentUICulture, out dummy) && res.Length <= 3)
                {
                    mFields[mCaretPos.Field] = res;
                    mCaretPos.Char += args.Text.Length;
                    mSelectionStart.UpdateFrom(mCaretPos);
                    updateTextView = true;
                }

                if (res.Length >= 3 && 
                    mCaretPos.Char >= mFields[mCaretPos.Field].Length)
                {
                    SelectField(mCaretPos.Field + 1);
                }

                if (updateTextView)
                    InvalidateVisual();
            }
            finally
            {
                mIgnoreUpdates = false;
            }
        }

        private bool RemoveSelectedText()
        {
            var hasRenderingRelevantChanges = false;
            if (mSelectionStart != mCaretPos)
            {
                CaretPos start = mSelectionStart < mCaretPos ? mSelectionStart : mCaretPos;
                CaretPos end = mSelectionStart < mCaretPos ? mCaretPos : mSelectionStart;
                for (int field = start.Field; field <= end.Field; field++)
                {
                    var f = mFields[field];
                    int loc = start.Field < field ? 0 : start.Char;
                    int remainingLength = end.Field > field ? f.Length - loc : end.Char - loc;
                    f = f.Remove(loc, remainingLength);
                    mFields[field] = f;
                }

                mCaretPos.UpdateFrom(start);
                mSelectionStart.UpdateFrom(mCaretPos);
                hasRenderingRelevantChanges = true;
            }
            return hasRenderingRelevantChanges;
        }

        internal void ProcessPreviewKeyDown(KeyEventArgs args)
        {
            if (args.Key == Key.Right)
            {
                args.Handled = true;
                if (mCaretPos.Char < mFields[mCaretPos.Field].Length)
                {
                    mCaretPos.Char++;
                    if (!args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        mSelectionStart.UpdateFrom(mCaretPos);
                    }
                    else
                    {
                        RestrictCaretMoveInSelectionMode(mCaretPos);
                    }
                    UpdateCaret();
                    return;
                }
                if (mCaretPos.Field < mFields.Count - 1)
                {
                    mCaretPos.Field++;
                    mCaretPos.Char = 0;
                    if (!args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        mSelectionStart.UpdateFrom(mCaretPos);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(mFields[mCaretPos.Field]))
                        {
                            mCaretPos.Char = 1;
                        }
                        RestrictCaretMoveInSelectionMode(mCaretPos);
                    }
                    UpdateCaret();
                    return;
                }
            }
            else if (args.Key == Key.Left)
            {
                args.Handled = true;
                if (mCaretPos.Char > 0)
                {
                    mCaretPos.Char--;
                    if (!args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        mSelectionStart.UpdateFrom(mCaretPos);
                    }
                    else
                    {
                        RestrictCaretMoveInSelectionMode(mCaretPos);
                    }
                    UpdateCaret();
                    return;
                }
                if (mCaretPos.Field > 0)
                {
                    mCaretPos.Field--;
                    mCaretPos.Char = mFields[mCaretPos.Field].Length;
                    if (!args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        mSelectionStart.UpdateFrom(mCaretPos);
                    }
                    else
                    {
                        if (mCaretPos.Char > 0)
                        {
                            mCaretPos.Char--;
                        }
                        RestrictCaretMoveInSelectionMode(mCaretPos);
                    }
                    UpdateCaret();
                    return;
                }
            }
            else if (args.Key == Key.Back)
            {
                args.Handled = true;

                mIgnoreUpdates = true;
                try
                {
                    if (RemoveSelectedText())
                    {
                        InvalidateVisual();
                        return;
                    }

                    if (mCaretPos.Char == 0 && mCaretPos.Field > 0)
                    {

                        mCaretPos.Field--;
                        mCaretPos.Char = mFields[mCaretPos.Field].Length;
                        mSelectionStart.UpdateFrom(mCaretPos);
                        UpdateCaret();
                    }

                    if (mCaretPos.Char > 0 &&
                        mFields[mCaretPos.Field].Length > 0)
                    {
                        string res = mFields[mCaretPos.Field].Remove(mCaretPos.Char - 1, 1);
                        mFields[mCaretPos.Field] = res;
                        mCaretPos.Char--;
                        mSelectionStart.UpdateFrom(mCaretPos);
                        InvalidateVisual();
                    }
                }
                finally
                {
                    mIgnoreUpdates = false;
                }
            }
            else if (args.Key == Key.Delete)
            {
                args.Handled = true;

                mIgnoreUpdates = true;
                try
                {
                    bool textDeleted = RemoveSelectedText();
                    if (!textDeleted)
                    {
                        if(mCaretPos.Char <= mFields[mCaretPos.Field].Length)
                        {
                            string current = mFields[mCaretPos.Field];
                            if (mCaretPos.Char < current.Length)
                            {
                                string res = current.Remove(mCaretPos.Char, 1);
                                mFields[mCaretPos.Field] = res;
                                InvalidateVisual();
                            }
                        }
                    }
                    else
                    {
                        InvalidateVisual();
                    }
                }
                finally
                {
                    mIgnoreUpdates = false;
                }
            }
            else if (args.Key == Key.OemPeriod ||
                           args.Key == Key.Decimal ||
                           args.Key == Key.Space)
            {
                args.Handled = true;
                mIgnoreUpdates = true;
                try
                {
                    if (mCaretPos == mSelectionStart)
                    {
                        if (!string.IsNullOrEmpty(mFields[mCaretPos.Field]))
                        {
                            SelectField(mCaretPos.Field + 1);
                        }
                    }
                    else
                    {
                        if (args.Key == Key.Space)
                            args.Handled = false;
                    }
                }
                finally
                {
                    mIgnoreUpdates = false;
                }
            }
            else if (args.Key == Key.Up || args.Key == Key.Down)
            {
                args.Handled = true;
                return;
            }
            else if (args.Key == Key.Home)
            {
                args.Handled = true;
                mCaretPos.Char = 0;
                if (!args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                {
                    mSelectionStart.UpdateFrom(mCaretPos);
                }
                UpdateCaret();
            }
            else if (args.Key == Key.End)
            {
                args.Handled = true;

                if (mFields.Count >= mCaretPos.Field && mFields[mCaretPos.Field] != null)
                {
                    mCaretPos.Char = mFields[mCaretPos.Field].Length;
                    if (!args.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        mSelectionStart.UpdateFrom(mCaretPos);
                    }
                    UpdateCaret();
                }
                return;
            }
            else if (args.Key == Key.Escape)
            {
                args.Handled = true;
                if (mSelectionStart != mCaretPos)
                {
                    mSelectionStart.UpdateFrom(mCaretPos);
                    UpdateCaret();
                }
                return;
            }
            else if (args.Key == Key.Tab)
            {
                if (mCaretPos.Field < mFields.Count - 1)
                {
                    args.Handled = true;
                    mCaretPos.Field++;
                    mCaretPos.Char = 0;
                    mSelectionStart.UpdateFrom(mCaretPos);
                    UpdateCaret();
                }
                else
                {
                    mCaretPos.Field = 0;
                    mCaretPos.Char = 0;
                    mSelectionStart.UpdateFrom(mCaretPos);
                    base.OnKeyDown(args);
                }
            }
            else
            {
                base.OnKeyDown(args);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs args)
        {
            base.OnMouseLeftButtonDown(args);

            SetFocusOnMouseClick(args);
            args.Handled = true;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs args)
        {
            base.OnMouseDoubleClick(args);

            if (mCaretPos.Char < mFields[mCaretPos.Field].Length)
            {
                args.Handled = true;
                SelectAll();
            }
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs args)
        {
            base.OnMouseRightButtonDown(args);

            SetFocusOnMouseClick(args);
        }

        private void SetFocusOnMouseClick(MouseButtonEventArgs args)
        {
            if (mParent.IsReadOnly && !mParent.IsReadOnlyCaretVisible)
                return;

            var mousePos = args.MouseDevice.GetPosition(this);

            var newCaretPos = CalculateMousePosition(mousePos);

            // ein rechter Mausklick im selben Feld wie der Caret braucht nicht 
            // extra behandelt werden
            bool modify = (mCaretPos != newCaretPos || mCaretPos != mSelectionStart);

            if (args.ChangedButton == MouseButton.Right && mCaretPos.Field == newCaretPos.Field)
                modify = false;

            if (modify)
            {
                mCaretPos.UpdateFrom(newCaretPos);
                mSelectionStart.UpdateFrom(mCaretPos);
                UpdateCaret();
            }

            Keyboard.Focus(this);
        }

        protected override void OnMouseMove(MouseEventArgs args)
        {
            base.OnMouseMove(args);

            if (args.LeftButton.HasFlag(MouseButtonState.Pressed))
            {
                var p = args.MouseDevice.GetPosition(this);
                var caretPos = CalculateMousePosition(p);
                if (mCaretPos != caretPos)
                {

                    RestrictCaretMoveInSelectionMode(caretPos);


                    mCaretPos.UpdateFrom(caretPos);
                    UpdateCaret();
                }
            }
        }

        private void RestrictCaretMoveInSelectionMode(CaretPos updatedCaretPos)
        {
            if (mSelectionStart != updatedCaretPos)
            {
                var item = mFields[mSelectionStart.Field];
                if (updatedCaretPos.Field > mSelectionStart.Field)
                {
                    updatedCaretPos.Field = mSelectionStart.Field;
                    updatedCaretPos.Char = item.Length;
                }
                else
                {
                    if (updatedCaretPos.Field < mSelectionStart.Field)
                    {
                        updatedCaretPos.Field = mSelectionStart.Field;
                        updatedCaretPos.Char = 0;
                    }
                }
            }
        }

        private CaretPos CalculateMousePosition(Point position)
        {
            int field = mCaretPos.Field;
            int loc = mCaretPos.Char;

            var min = double.MaxValue;
            for (int f = 0; f < mSectionInfos.Length; f++)
            {
                if (mSectionInfos[f].Text.Count > 0)
                {
                    for (int i = 0; i < mSectionInfos[f].Text.Count; i++)
                    {
                        var character = mSectionInfos[f].Text[i];
                        var posDiff = position.X - (character.RenderedRect.Right + character.RenderedRect.Left) / 2;
                        if (Math.Abs(posDiff) < min)
                        {
                            min = Math.Abs(posDiff);
                            field = f;
                            if (posDiff > 0)
                            {
                                loc = i + 1;
                            }
                            else
                            {
                                loc = i;
                            }
                        }
                    }
                }
                else
                {
                    var posDiff = position.X - (mSectionInfos[f].RenderedRect.Right + mSectionInfos[f].RenderedRect.Left) / 2;
                    if (Math.Abs(posDiff) < min)
                    {
                        min = Math.Abs(posDiff);
                        field = f;
                        loc = 0;
                    }
                }
            }
            return new CaretPos { Char = loc, Field = field };
        }

        internal void ProcessLostKeyboardFocus()
        {
            UpdateCaret();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var fields = new[] { "0000", "0000 ", "0000 ", "0000" };
            var sectionInfos = new SectionInfo[4];

            RecalcFields(fields, sectionInfos);

            double w = 0;
            double h = mDot.Height;
            for (int i = 0; i < sectionInfos.Length; i++)
            {
                w += sectionInfos[i].Size.Width;
                if (i != sectionInfos.Length - 1)
                    w += mDot.Width;
                h = Math.Max(h, sectionInfos[i].Size.Height);
            }

            return new Size(w, h);
        }

        private void SelectField(int field)
        {
            var f = field;
            if (f < 0 || f >= mFields.Count) return;

            if (mFields[f] != null)
            {
                mCaretPos.Field = field;
                mCaretPos.Char = mFields[field].Length;
                mSelectionStart.Field = field;
                mSelectionStart.Char = 0;
                UpdateCaret();
            }
        }

        public bool CanPaste()
        {
            if (Clipboard.ContainsText())
            {
                string clip = Clipboard.GetText();
                if (IpEditControl.IsValidIpAddress(clip)) return true;

                byte dummy;
                if (byte.TryParse(clip, NumberStyles.Integer, CultureInfo.InvariantCulture, out dummy)) return true;
            }

            return false;
        }

        public bool CanCopy()
        {
            return true;
        }

        public bool CanCut()
        {
            return mSelectionStart != mCaretPos;
        }

        public bool CanSelectAll()
        {
            try
            {
                // No selection possible if Field is empty (IpEditTest: NoText = true). 
                if (mFields[mCaretPos.Field].Length == 0)
                    return false;

                if (mSelectionStart != mCaretPos)
                    return false;

                else
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Paste()
        {
            if (Clipboard.ContainsText())
            {
                string clip = Clipboard.GetText();
                if (IpEditControl.IsValidIpAddress(clip))
                    mParent.IpAddress = clip;
                else
                {
                    byte dummy;
                    var res = byte.TryParse(clip, NumberStyles.Integer, CultureInfo.InvariantCulture, out dummy);
                    if (res)
                    {
                        mFields[mCaretPos.Field] = dummy.ToString(CultureInfo.InvariantCulture);
                        mCaretPos.Char = mFields[mCaretPos.Field].Length;
                        mSelectionStart.UpdateFrom(mCaretPos);
                        InvalidateVisual();
                    }
                }
            }
        }

        public void Cut()
        {
            var selectedText = GetSelectedText();
            if (!string.IsNullOrEmpty(selectedText))
            {
                Clipboard.SetText(selectedText);
                if (RemoveSelectedText())
                {
                    InvalidateVisual();
                }
            }
        }

        public void Copy()
        {
            try
            {
                var s = new string[4];
                for (int i = 0; i < 4; i++)
                    s[i] = string.IsNullOrEmpty(mFields[i]) ? "0" : mFields[i];

                if (mSelectionStart == mCaretPos)
                {
                    Clipboard.SetText(string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", s[0], s[1], s[2], s[3]));
                }
                else
                {
                    var text = GetSelectedText();
                    if (!string.IsNullOrEmpty(text))
                    {
                        Clipboard.SetText(text);
                    }
                }
            }
            catch { }
            
        }

        public void SelectAll()
        {
            SelectField(mCaretPos.Field);
        }

        private string GetSelectedText()
        {
            string result = string.Empty;
            CaretPos start = mCaretPos < mSelectionStart ? mCaretPos : mSelectionStart;
            CaretPos end = mCaretPos < mSelectionStart ? mSelectionStart : mCaretPos;
            if (start.Field == end.Field)
            {
                for (int i = start.Char; i < end.Char; i++)
                {
                    result += mFields[start.Field][i];
                }
            }
            return result;
        }

        private class CaretPos
        {
            protected bool Equals(CaretPos other)
            {
                return Field == other.Field && Char == other.Char;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != GetType()) return false;
                return Equals((CaretPos)obj);
            }

            public override int GetHashCode()
            {
                unchecked { return (Field * 397) ^ Char; }
            }

            public int Field { get; set; }
            public int Char { get; set; }

            public void UpdateFrom(CaretPos other)
            {
                Field = other.Field;
                Char = other.Char;
            }
            public static bool operator ==(CaretPos a, CaretPos b)
            {
                if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
                    return true;

                if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                    return false;

                return a.Char == b.Char && a.Field == b.Field;
            }
            public static bool operator !=(CaretPos a, CaretPos b)
            {
                return !(a == b);
            }

            public static bool operator <(CaretPos a, CaretPos b)
            {
                if (a.Field == b.Field)
                {
                    return a.Char < b.Char;
                }
                return a.Field < b.Field;
            }

            public static bool operator >(CaretPos a, CaretPos b)
            {
                if (a.Field == b.Field)
                {
                    return a.Char > b.Char;
                }
                return a.Field > b.Field;
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "Field {0} / Char {1}", Field, Char);
            }

        }

        private class CharacterInfo
        {
            public FormattedText Character { get; set; }
            public Size Size { get; set; }
            public Rect RenderedRect { get; set; }
        }

        private class SectionInfo
        {
            public SectionInfo()
            {
                Text = new List<CharacterInfo>(3);
            }
            public List<CharacterInfo> Text { get; private set; }
            public Size Size { get; set; }
            public Rect RenderedRect { get; set; }
        }

    }
}

#endif
