/*
 * Turns a TextBox into a mask-driven editor for a bound string Value. When a Mask is set, a
 * MaskedTextProvider holds the characters, and key, text-input and paste events are intercepted so
 * every change goes through it; with no mask the control edits like a plain TextBox but still
 * feeds Value. Focus drives two modes: on focus Value is padded to the mask and shown with prompt
 * characters, and on losing focus the text is converted back and written to Value, after which
 * Text shows Value formatted by DisplayFormat. The _modified flag links both directions, so a
 * Value the control sets from its own edits does not overwrite the text being typed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using SydaRio.DtmManager.Gui.ViewModel;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// Only Mask and Culture rebuild the provider; DisplayFormat and TextType are read only when a
    /// value is formatted or converted.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        #region Constants

        /// <summary>
        /// Space replaces prompt characters for non-numeric text types when text goes back to
        /// Value, Dot splits integer and fraction parts, UnderScore becomes the provider's prompt
        /// character, and ZeroLetter fills prompt gaps inside numbers.
        /// </summary>
        private const char Space = ' ';
        private const char Dot = '.';
        private const char UnderScore = '_';
        private const char ZeroLetter = '0';

        #endregion

        #region Dependency Properties

        private static readonly DependencyProperty DisplayFormatProperty;
        private static readonly DependencyProperty MaskProperty;
        private static readonly DependencyProperty CultureProperty;
        private static readonly DependencyProperty TextTypeProperty;
        private static readonly DependencyProperty MultilineProperty;
        /// <summary>
        /// Value is the property meant for binding; Text is only its on-screen form and is rebuilt
        /// from it.
        /// </summary>
        private static readonly DependencyProperty ValueProperty;

        #endregion

        #region Member Variables

        /// <summary>
        /// Null until a non-empty Mask is set; every masked path checks it, and while it is null
        /// the control falls back to plain TextBox editing.
        /// </summary>
        private MaskedTextProvider _maskedTextProvider;
        /// <summary>
        /// Edit while the control has focus, Display otherwise; decides which branch
        /// SetTextFromValue uses to redraw Text.
        /// </summary>
        private EditMode _editMode;
        /// <summary>
        /// Set when the user's input changed Text; while set, OnTextChanged forwards Text to Value
        /// and SetTextFromValue leaves Text alone and clears the flag.
        /// </summary>
        private bool _modified;
        /// <summary>
        /// Indexes of the mask's editable characters, filled on focus and set to null on focus
        /// loss; caret movement snaps only to these.
        /// </summary>
        private List<int> _editPositions;
        /// <summary>
        /// Value formatted with DisplayFormat, shown as Text in display mode and restored when an
        /// edit leaves Value unchanged.
        /// </summary>
        private string _originalValue;

        #endregion

        #region Constructors

        /// <summary>
        /// DisplayFormatProperty 정적 초기 값 설정
        /// 각종 DependencyProperty 콜백 함수 설정
        /// </summary>
        static MaskedTextBox()
        {
            // Mask Property
            MaskProperty =
                DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox),
                    new FrameworkPropertyMetadata(MaskPropertyChangedCallback));

            // DisplayFormat and TextType have no change callbacks, so changing them does not
            // redraw Text until the next Value or focus change.
            DisplayFormatProperty = 
                DependencyProperty.Register("DisplayFormat", typeof(string), typeof(MaskedTextBox),
                    new FrameworkPropertyMetadata());

            CultureProperty =
                DependencyProperty.Register("Culture", typeof(CultureInfo), typeof(MaskedTextBox),
                    new FrameworkPropertyMetadata(CulturePropertyChangedCallback));

            TextTypeProperty =
                DependencyProperty.Register("TextType", typeof(TextBoxType), typeof(MaskedTextBox),
                    new FrameworkPropertyMetadata());

            // Multiline Property
            MultilineProperty = 
                DependencyProperty.Register("Multiline", typeof(bool), typeof(MaskedTextBox),
                    new FrameworkPropertyMetadata(MultilinePropertyChangedCallback));

            // Value property
            ValueProperty =
                DependencyProperty.Register("Value", typeof(string), typeof(MaskedTextBox),
                    new FrameworkPropertyMetadata(null, OnValueChanged));
        }

        /// <summary>
        /// MaskedTextBox의 기타 초기 설정
        /// </summary>
        public MaskedTextBox()
        {
            // 붙이기 명령 Hooking
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, OnPaste));

            // The provider starts null and the mode Display, matching an unfocused control with no
            // mask yet applied.
            _maskedTextProvider = null;
            _editMode = EditMode.Display;
            _modified = false;
        }

        #endregion

        #region Dependency Property wrappers

        /// <summary>
        /// A .NET format string passed to ToString in UpdateOriginalValue for the numeric and
        /// DateTime text types, e.g. "F2" turns 3.5 into 3.50.
        /// </summary>
        public string DisplayFormat
        {
            get
            {
                return (string)GetValue(DisplayFormatProperty);
            }
            set
            {
                SetValue(DisplayFormatProperty, value);
            }
        }

        /// <summary>
        /// MaskedTextProvider의 mask 정보
        /// </summary>
        public string Mask
        {
            get
            {
                return (string)GetValue(MaskProperty);
            }
            set
            {
                SetValue(MaskProperty, value);
            }
        }

        /// <summary>
        /// MaskedTextProvider의 Culture 정보
        /// </summary>
        public CultureInfo Culture
        {
            // May stay null: Convert and ToString then use the current culture, and
            // UpdateValueFromText substitutes CurrentCulture explicitly.
            get
            {
                return (CultureInfo)GetValue(CultureProperty);
            }
            set
            {
                SetValue(CultureProperty, value);
            }
        }

        /// <summary>
        /// TextBox에 입력이 허용되는지를 지명하는 타입
        /// </summary>
        public TextBoxType TextType
        {
            // Chooses the parsing, padding and conversion rules in IsMatchedTypeString,
            // FormatTextToNumericValue and UpdateOriginalValue; a type not listed in a switch
            // takes that switch's fallback.
            get
            {
                return (TextBoxType)GetValue(TextTypeProperty);
            }
            set
            {
                SetValue(TextTypeProperty, value);
            }
        }

        /// <summary>
        /// 여러줄 입력 허용
        /// </summary>
        public bool Multiline
        {
            // Only toggles Enter acceptance, wrapping and the vertical scroll bar; masking is
            // unaffected.
            get
            {
                return (bool)GetValue(MultilineProperty);
            }
            set
            {
                SetValue(MultilineProperty, value);
            }
        }

        /// <summary>
        /// mask에 의해 형성된 Text값
        /// </summary>
        public string Value
        {
            // Setting it, from a binding or in code, runs OnValueChanged, which redraws Text
            // according to the current mode.
            get
            {
                return (string)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        #endregion                

        #region Dependency Property callback methods

        /// <summary>
        /// mask 값 변경 콜백
        /// </summary>
        private static void MaskPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var maskedTextBox = sender as MaskedTextBox;
            if (maskedTextBox == null)
            {
                return;
            }

            var mask = (string)e.NewValue;
            // A new provider starts without the old characters and _editPositions is not rebuilt;
            // Text is refreshed from Value only at the next focus or Value change.
            maskedTextBox.CreateMaskedTextProvider(mask, maskedTextBox.Culture);
        }

        /// <summary>
        /// multiline 속성값 변경 함수
        /// </summary>
        private static void MultilinePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var maskedTextBox = sender as MaskedTextBox;
            if (maskedTextBox == null)
            {
                return;
            }

            var newValue = (bool)e.NewValue;
            maskedTextBox.ChangeMultilineProperty(newValue);
        }

        /// <summary>
        /// culture 값 변경 콜백
        /// </summary>
        private static void CulturePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var maskedTextBox = sender as MaskedTextBox;
            if (maskedTextBox == null)
            {
                return;
            }

            var newCulture = (CultureInfo)e.NewValue;
            // Keeps the current Mask; while Mask is empty no provider is built, so a culture alone
            // changes nothing.
            maskedTextBox.CreateMaskedTextProvider(maskedTextBox.Mask, newCulture);
        }

        /// <summary>
        /// Returns the incoming value unchanged; its only effect is SetTextFromValue, so every
        /// Value assignment, including the control's own, passes through here.
        /// </summary>
        private static object OnValueChanged(DependencyObject sender, object baseValue)
        {
            var maskedTextBox = sender as MaskedTextBox;
            if (maskedTextBox == null)
            {
                return baseValue;
            }

            var newValue = (string)baseValue;
            maskedTextBox.SetTextFromValue(newValue);
            return baseValue;
        }



        #endregion

        #region Overriding Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // When no Style is set, one targeting this type and based on the TextBox style found
            // in resources is assigned; Style is then non-null, so this runs once unless Style is
            // cleared.
            if (Style == null)
            {
                Style = new Style(GetType(), FindResource(typeof(TextBox)) as Style);
            }
        }

        /// <summary>
        /// Focus를 회득하였을 때 발생
        /// </summary>
        /// <param name="e">RoutedEventArgs</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Switching first means Text already holds the masked form, with prompts, before the
            // base class processes the focus.
            SwitchToEditMode();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Focus를 잃어버렸을 때 발생
        /// </summary>
        /// <param name="e">RoutedEventArgs</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Runs after the base handler: leaving edit mode converts the text back, writes Value,
            // then drops the edit positions.
            SwitchToDisplayMode();
        }

        /// <summary>
        /// Text 속성이 변경됐을 때
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Only user-driven changes, marked by _modified, are pushed to Value; redraws made
            // while the flag is clear are ignored, so Value and Text do not feed each other in a
            // loop. In masked mode RefreshText sets the flag and assigns Text, this runs, and the
            // nested Value change clears the flag again.
            if (e.Changes.Count >= 1 && _modified)
            {                
                UpdateValueFromText();
            }
        }

        /// <summary>
        /// Cut, Copy, Paste 명령에서 Paste 명령 eventhandler 
        /// System.Windows.Input.ApplicationCommands.Paste가 실행될 때
        /// </summary>
        private void OnPaste(object sender, RoutedEventArgs e)
        {
            if (IsReadOnly)
            {
                return;
            }

            // Without a mask the standard paste runs and the flag is raised so OnTextChanged
            // copies the result to Value.
            if (IsNullMaskedProvider())
            {
                Paste();
                RefreshTextModifiedFlag();
            }
            else
            {
                // With a mask the clipboard text is trimmed and routed through InsertText, so it
                // passes the same mask checks as typed input.
                object data = Clipboard.GetData(DataFormats.Text);
                if (data != null)
                {
                    InsertText(data.ToString().Trim());
                }
            }
        }

        /// <summary>
        /// 마우스 down 이벤트 핸들러
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // A click that lands on a literal or past the last edit position moves the caret to
            // the next edit position, or to the end when none follows; for mask "000-0000" a click
            // at index 3 moves it to 4.
            if (!IsNullMaskedProvider() && _editPositions.IndexOf(CaretIndex) == -1)
            {
                int nextPosition;
                bool findPosition = FindEditPosition(CaretIndex, false, out nextPosition);
                CaretIndex = findPosition ? nextPosition : Text.Length;
            }
        }

        /// <summary>
        /// Occurs before KeyDown event.
        /// KeyDown 이벤트 전에 발생하는 핸들러, 키보드 입력 값 미리 확인
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Masked handling runs first and may mark the key handled; after the base call the
            // plain-text branch only raises _modified for keys that change text, Delete counting
            // only before the end.
            if (!e.Handled)
            {
                HandlePreviewKeyDown(e);
            }

            base.OnPreviewKeyDown(e);
            if (IsNullMaskedProvider())
            {
                switch (e.Key)
                {                    
                    case Key.Delete:
                        if (CaretIndex < Text.Length)
                        {
                            RefreshTextModifiedFlag();
                        }
                        break;

                    case Key.Back:
                        RefreshTextModifiedFlag();
                        break;

                    case Key.Space:
                        RefreshTextModifiedFlag();
                        break;
                }
            }
        }

        /// <summary>
        /// Occurs before TextInput event.
        /// TextInput 이벤트 이전에 발생하는 핸들러
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!e.Handled)
            {
                // In masked mode the text is inserted here and the event marked handled, so the
                // TextBox does not insert it again; without a mask the base inserts it and the
                // flag is raised.
                HandlePreviewTextInput(e);
            }

            base.OnPreviewTextInput(e);
            if (IsNullMaskedProvider())
            {
                RefreshTextModifiedFlag();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// MaskedTextProvider가 NULL인지 확인
        /// </summary>
        /// <returns>if _maskedTextProvider is null, return true</returns>
        private bool IsNullMaskedProvider()
        {
            return _maskedTextProvider == null;
        }

        /// <summary>
        /// 바인딩된 값으로 텍스트 변경
        /// </summary>
        /// <param name="value">바인딩된 값</param>
        private void SetTextFromValue(string value)
        {
            // A Value that came from the user's own edit only clears the flag and refreshes
            // _originalValue; Text is left alone so the typed characters and caret stay put.
            if (_modified)
            {
                _modified = false;
                UpdateOriginalValue(value);
            }
            else if (_editMode == EditMode.Edit)
            {
                // Focused but not user-driven, such as a binding update while editing: Text is
                // rebuilt through the mask.
                UpdateOriginalValue(value);
                UpdateTextFromValue(value);
            }
            else if (_editMode == EditMode.Display)
            {
                // Unfocused: Text shows the DisplayFormat form.
                UpdateOriginalValue(value);
                Text = _originalValue;
            }
        }

        /// <summary>
        /// mask 속성값에 따라 MaskedTextProvider 생성
        /// </summary>
        /// <param name="mask">mask 정보</param>
        /// <param name="cultureInfo">현지화 정보</param>
        private void CreateMaskedTextProvider(string mask, CultureInfo cultureInfo)
        {
            // A null or empty mask returns early and leaves any provider built from an earlier
            // mask in place.
            if (string.IsNullOrEmpty(mask))
            {
                return;
            }

            // The underscore is the prompt shown in empty edit positions; the space key is handled
            // by HandleKeyDownSpace, which inserts that prompt character.
            _maskedTextProvider =
                new MaskedTextProvider(mask, cultureInfo)
                    {
                        PromptChar = UnderScore,
                        ResetOnSpace = false
                    };
        }

        /// <summary>
        /// Multiline 속성 값에 따라 텍스트 배치
        /// </summary>
        /// <param name="multiline">Multiline property</param>
        private void ChangeMultilineProperty(bool multiline)
        {
            // Multi-line accepts Enter, wraps and shows a vertical scroll bar when needed;
            // single-line turns all three off.
            if (multiline)
            {
                AcceptsReturn = true;
                TextWrapping = TextWrapping.Wrap;
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            }
            else
            {
                AcceptsReturn = false;
                TextWrapping = TextWrapping.NoWrap;
                VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
        }

        /// <summary>
        /// Text 속성이 변경됐음을 알리는 플래그 설정
        /// </summary>
        private void RefreshTextModifiedFlag()
        {
            if (!_modified)
            {
                _modified = true;
            }
        }

        /// <summary>
        /// Preview key down event
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        private void HandlePreviewKeyDown(KeyEventArgs e)
        {
            // Only the listed keys are taken over; any other key reaches the base TextBox
            // unhandled.
            if (IsReadOnly || IsNullMaskedProvider())
            {
                return;
            }
            int caretPosition = CaretIndex;
            switch (e.Key)
            {
                    // Back key(왼쪽 화살표 느낌의 키)일 때
                case Key.Back:
                    HandleKeyDownBack(caretPosition);
                    e.Handled = true;
                    break;

                // Space bar key일 때
                case Key.Space:
                    HandleKeyDownSpace();
                    e.Handled = true;
                    break;

                // Left arrow key일 때
                case Key.Left:
                    // MoveLeft and MoveRight return true whenever a provider exists, which is
                    // already checked above, so arrow keys are always handled here.
                    e.Handled = MoveLeft();
                    break;

                // Right arrow key일 때
                case Key.Right:
                    e.Handled = MoveRight();
                    break;

                // Home key일 때
                case Key.Home:
                    MoveFirst();
                    e.Handled = true;
                    break;

                // End key일 때
                case Key.End:
                    MoveLast();
                    e.Handled = true;
                    break;

                // Delete key일 때
                case Key.Delete:
                    // At the end of the text Delete is left to the TextBox.
                    if (caretPosition < Text.Length)
                    {
                        HandleKeyDownDelete(caretPosition);
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Preview text input event
        /// </summary>
        /// <param name="e">TextInputEventArgs</param>
        private void HandlePreviewTextInput(TextCompositionEventArgs e)
        {
            if (IsReadOnly || IsNullMaskedProvider())
            {
                return;
            }
            // Marked handled even when the provider rejects the character, so a rejected key
            // produces no change at all.
            InsertText(e.Text);
            e.Handled = true;
        }

        /// <summary>
        /// Back 키를 눌렀을 때
        /// </summary>
        /// <param name="pos">CaretIndex</param>
        private void HandleKeyDownBack(int pos)
        {
            // With no selection the character before the caret is removed and the caret ends one
            // step left; caret 5 in "123-4567" calls RemoveAt(4, 4). At caret 0 nothing is removed
            // and Text is not redrawn.
            bool textModified = false;

            if (SelectionLength > 0)
            {
                textModified = RemoveSelectedText();
            }
            else if (pos > 0)
            {
                pos--;
                textModified = RemoveText(pos, 1);
            }
            if (textModified)
            {
                RefreshText(pos);
            }
        }

        /// <summary>
        /// Delete 키를 눌렀을 때
        /// </summary>
        /// <param name="pos">CaretIndex</param>
        private void HandleKeyDownDelete(int pos)
        {
            // Removes the selection or the single character at the caret; the caret stays at pos
            // after the redraw.
            bool textModified = SelectionLength > 0 ? RemoveSelectedText() : RemoveText(pos, 1);
            if (textModified)
            {
                RefreshText(pos);
            }
        }

        /// <summary>
        /// Space bar 키를 눌렀을 때
        /// </summary>
        private void HandleKeyDownSpace()
        {
            if (!IsNullMaskedProvider())
            {
                // Space is entered as the prompt character through the same insert or overwrite
                // path as typed text.
                InsertText(_maskedTextProvider.PromptChar.ToString(Culture));
            }
        }

        /// <summary>
        /// 텍스트를 입력시켰을 때
        /// </summary>
        /// <param name="text">입력시킨 text</param>
        private void InsertText(string text)
        {
            if (IsNullMaskedProvider())
            {
                return;
            }

            // 지워진 텍스트 삭제
            bool textRemoved = RemoveSelectedText();

            bool textAdded = false;
            int pos = CaretIndex;
            // Text is added only when the caret is before the end; at the end only a removed
            // selection is redrawn.
            if (pos < Text.Length)
            {
                // A caret on a literal first moves to the next edit position, e.g. from 3 to 4 in
                // "000-0000".
                pos = GetNextEditPosition(pos);

                // With Insert toggled on the character overwrites through Replace; otherwise it is
                // inserted and later characters shift right.
                textAdded = Keyboard.IsKeyToggled(Key.Insert)
                                ? Replace(text, pos)
                                : Insert(text, pos);


                if (textAdded)
                {
                    // After a successful add the caret steps once and then onto the next edit
                    // position, so typing at index 2 of "000-0000" leaves it at 4, not on the
                    // dash.
                    pos++;
                }

                pos = GetNextEditPosition(pos);
            }
            // A rejected character with no selection leaves Text and caret untouched.
            if (textRemoved || textAdded)
            {
                RefreshText(pos);
            }
        }

        /// <summary>
        /// 텍스트의 맨 위로 이동
        /// </summary>
        private void MoveFirst()
        {
            CaretIndex = 0;
        }

        /// <summary>
        /// 텍스트의 맨 아래로 이동
        /// </summary>
        private void MoveLast()
        {
            CaretIndex = Text.Length;
        }

        /// <summary>
        /// 커서가 오른쪽으로 이동함
        /// </summary>
        private bool MoveRight()
        {
            if (IsNullMaskedProvider())
            {
                return false;
            }

            // On an edit position the caret goes to the next one, or to the end of the text from
            // the last; elsewhere it jumps to the next edit position after the caret.
            var index = _editPositions.IndexOf(CaretIndex);
            if (index != -1)
            {
                if (index < _editPositions.Count - 1)
                {
                    CaretIndex = _editPositions[index + 1];
                }
                else
                {
                    MoveLast();
                }
            }
            else
            {
                int nextPosition;
                var findPosition = FindEditPosition(CaretIndex, false, out nextPosition);
                CaretIndex = findPosition ? nextPosition : Text.Length;
            }

            // Always true, so the TextBox's own caret movement is suppressed.
            return true;
        }

        /// <summary>
        /// Caret위치가 왼쪽으로 이동함
        /// </summary>
        private bool MoveLeft()
        {
            if (IsNullMaskedProvider())
            {
                return false;
            }

            // From the first edit position the caret goes to 0.
            var index = _editPositions.IndexOf(CaretIndex);
            if (index != -1)
            {
                if (index > 0)
                {
                    CaretIndex = _editPositions[index - 1];
                }
                else
                {
                    MoveFirst();
                }
            }
            else
            {
                // Off an edit position the caret moves to the edit position before the next one, 3
                // to 2 in "000-0000"; past every edit position, e.g. at index 8, it lands on the
                // last one, 7.
                int nextPosition;
                bool findPosition = FindEditPosition(CaretIndex, true, out nextPosition);
                CaretIndex = findPosition ? nextPosition : _editPositions[_editPositions.Count - 1];
            }

            return true;
        }

        /// <summary>
        /// 지정된 위치에 입력할 수 있는지 판단하여 값을 반환
        /// </summary>
        /// <param name="pos">위치</param>
        /// <param name="moveLeft">왼쪽으로 검색할지 판단하는 플래그</param>
        /// <param name="nextPosition">다음 위치를 반환하기 위한 변수</param>
        /// <returns>Bool</returns>
        private bool FindEditPosition(int pos, bool moveLeft, out int nextPosition)
        {
            // prevPosition starts at 0, so a leftward search before the first edit position yields
            // 0; for [0,1,2,4,...] and pos 3 the match is 4, giving 4 rightward and 2 leftward.
            // Returns false with -1 when no position is at or after pos.
            var prevPosition = 0;
            var findPosition = false;
            nextPosition = -1;

            foreach (var fPosition in _editPositions)
            {
                if (fPosition >= pos)
                {
                    nextPosition = moveLeft ? prevPosition : fPosition;
                    findPosition = true;
                    break;
                }
                prevPosition = fPosition;
            }
            return findPosition;
        }

        /// <summary>
        /// 선택된 텍스트 삭제
        /// </summary>
        /// <returns>return true if text removed</returns>
        private bool RemoveSelectedText()
        {
            if (IsNullMaskedProvider())
            {
                return false;
            }

            int length = SelectionLength;
            if (length == 0)
            {
                return false;
            }

            // RemoveAt takes an inclusive end index, hence the -1: a 3-character selection from 4
            // removes indexes 4 through 6.
            return _maskedTextProvider.RemoveAt(CaretIndex, (CaretIndex + length) - 1);
        }

        /// <summary>
        /// 텍스트 삭제
        /// </summary>
        /// <param name="position">위치</param>
        /// <param name="length">길이</param>
        /// <returns>return true if text removed</returns>
        private bool RemoveText(int position, int length)
        {
            if (IsNullMaskedProvider())
            {
                return false;
            }

            if (length == 0)
            {
                return false;
            }
            // Same inclusive range: RemoveText(2, 1) removes only index 2.
            return _maskedTextProvider.RemoveAt(position, (position + length) - 1);
        }



        /// <summary>
        /// 텍스트를 바꿈
        /// </summary>
        /// <param name="text">변경할 텍스트</param>
        /// <param name="pos">Insert할 Carat position</param>
        /// <returns>return true if text replaced.</returns>
        private bool Replace(string text, int pos)
        {
            // Returns the provider's result, false when the mask rejects the text, which keeps
            // InsertText from advancing the caret.
            if (IsNullMaskedProvider())
            {
                return false;
            }

            // _maskedTextProvider 에서 지정된 위치에서 텍스트 변경
            return _maskedTextProvider.Replace(text, pos);
        }

        /// <summary>
        /// 텍스트 추가
        /// </summary>
        /// <param name="text">추가할 텍스트</param>
        /// <param name="pos">Insert할 Carat position</param>
        private bool Insert(string text, int pos)
        {
            // Same contract as Replace, but following characters are shifted right instead of
            // overwritten.
            if (IsNullMaskedProvider())
            {
                return false;
            }
            // 값 추가
            return _maskedTextProvider.InsertAt(text, pos);
        }

        /// <summary>
        /// 텍스트 새로 고침
        /// </summary>
        /// <param name="pos">위치</param>
        private void RefreshText(int pos)
        {
            if (IsNullMaskedProvider())
            {
                return;
            }

            // The flag is raised before Text is assigned so the resulting OnTextChanged forwards
            // the new display string to Value; caret and selection are set afterwards because
            // assigning Text moves them.
            RefreshTextModifiedFlag();
            Text = _maskedTextProvider.ToDisplayString();
            CaretIndex = pos;
            SelectionLength = 0;
        }

        /// <summary>
        /// 다음 edit positions 반환
        /// </summary>
        /// <param name="startPos">시작 위치</param>
        /// <returns>Integer</returns>
        private int GetNextEditPosition(int startPos)
        {
            if (IsNullMaskedProvider())
            {
                return -1;
            }

            // Searches forward from startPos inclusive; with no edit position left startPos comes
            // back unchanged, and -1 only when there is no provider.
            var editpos = _maskedTextProvider.FindEditPositionFrom(startPos, true);
            return editpos == -1 ? startPos : editpos;
        }

        /// <summary>
        /// 읽기 전용 모드로 전환
        /// </summary>
        private void SwitchToDisplayMode()
        {
            // Mode is set before the text is committed so any redraw triggered by the commit takes
            // the display branch of SetTextFromValue.
            _editMode = EditMode.Display;
            UpdateValueFromText();
            // The list is dropped so it is rebuilt from the current provider on the next focus.
            if (_editPositions != null)
            {
                _editPositions.Clear();
                _editPositions = null;
            }
        }

        /// <summary>
        /// 편집 모드로 전환
        /// </summary>
        private void SwitchToEditMode()
        {
            _editMode = EditMode.Edit;
            // Text is rebuilt from Value through the mask, replacing the DisplayFormat form shown
            // while unfocused.
            UpdateTextFromValue(Value);

            if (!IsNullMaskedProvider())
            {
                // Create list with edit positions
                _editPositions = new List<int>();
                // EditPositions is a non-generic enumerator of boxed indexes, hence the null check
                // and cast.
                var enumerator = _maskedTextProvider.EditPositions;
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current != null)
                    {
                        _editPositions.Add((int)enumerator.Current);
                    }
                }
            }
        }

        /// <summary>
        /// 포맷에 맞게 숫자를 반환
        /// </summary>
        /// <param name="value">값</param>
        /// <returns>포맷화된 숫자</returns>
        private string FormatNumericValue(string value)
        {
            if (IsNullMaskedProvider())
            {
                return value;
            }

            // Values that do not parse as the TextType, and every non-numeric type, pass through
            // unpadded.
            if (!IsMatchedTypeString(value))
            {
                return value;
            }

            var str = value;

            var valueArray = str.Split(Dot);

            // Without a dot in the mask the integer part is fitted to all edit positions and any
            // fraction is dropped: "12" with mask "0000" becomes "__12".
            if (!Mask.Contains(Dot.ToString(Culture)))
            {
                str = FormatNumericString(valueArray[0], _maskedTextProvider.EditPositionCount, true);
            }
            else
            {
                // With a dot, the integer part gets the edit positions up to the dot and the
                // fraction the rest: mask "000.00" gives 3 and 2, so "7.5" becomes "__7" + "." +
                // "5_".
                int integerDigitCount = this.GetEditPositionCount(Mask.IndexOf(Dot));
                if (valueArray.Length == 1)
                {
                    str = FormatNumericString(valueArray[0], integerDigitCount, true);
                }
                else
                {
                    // add leading '_' 혹은 trimming
                    var integerValue = FormatNumericString(valueArray[0], integerDigitCount, true);

                    // add trailing '_' 혹은 trimming
                    int floatingPointDigitCount = _maskedTextProvider.EditPositionCount - integerDigitCount;
                    var floatingPointValue = FormatNumericString(valueArray[1], floatingPointDigitCount, false);

                    str = integerValue + Dot + floatingPointValue;
                }
            }
            return str;
        }

        private bool IsMatchedTypeString(string value)
        {
            // TryParse here uses the current culture, not Culture; only the seven listed types can
            // match, so DateTime, IntDec, Hexadecimal and any other type return false.
            switch (TextType)
            {
                case TextBoxType.Integer:
                    int tempInt;
                    if (Int32.TryParse(value, out tempInt))
                    {
                        return true;
                    }
                    return false;

                case TextBoxType.Double:
                    double tempDouble;
                    if (Double.TryParse(value, out tempDouble))
                    {
                        return true;
                    }
                    return false;

                case TextBoxType.Float:
                    float tempFloat;
                    if (float.TryParse(value, out tempFloat))
                    {
                        return true;
                    }
                    return false;

                case TextBoxType.Long:
                    long tempLong;
                    if (long.TryParse(value, out tempLong))
                    {
                        return true;
                    }
                    return false;

                case TextBoxType.Byte:
                    byte tempByte;
                    if (byte.TryParse(value, out tempByte))
                    {
                        return true;
                    }
                    return false;

                case TextBoxType.UInt32:
                    uint tempUint;
                    if (uint.TryParse(value, out tempUint))
                    {
                        return true;
                    }
                    return false;

                case TextBoxType.UInt64:
                    ulong tempUlong;
                    if (ulong.TryParse(value, out tempUlong))
                    {
                        return true;
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 포맷에 맞는 위치의 인덱스 가져오는 함수
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Integer</returns>
        private int GetEditPositionCount(int index)
        {
            if (IsNullMaskedProvider())
            {
                return -1;
            }

            // Counts edit positions at or before index, stopping at the first one beyond it; for
            // "000.00" and index 3, positions 0, 1 and 2 count and 4 stops the loop, giving 3.
            var enumerator = _maskedTextProvider.EditPositions;
            var editPositionCount = _maskedTextProvider.EditPositionCount;
            int count = 0;
            for (int x = 0; x < editPositionCount; x++)
            {
                enumerator.MoveNext();
                if (enumerator.Current != null && (int)enumerator.Current > index)
                {
                    break;
                }
                count++;
            }

            return count;
        }

        /// <summary>
        /// 숫자 포맷화
        /// </summary>
        /// <param name="text">text</param>
        /// <param name="editCount">편집 횟수</param>
        /// <param name="integerDigit">구분자 leading 인지</param>
        /// <returns>포맷화된 숫자</returns>
        private string FormatNumericString(string text, int editCount, bool integerDigit)
        {
            if (IsNullMaskedProvider())
            {
                return text;
            }

            var value = text;
            int valueSize = text.Length;

            // Too many digits: an integer part keeps its rightmost editCount digits ("12345" to 3
            // gives "345") and a fraction its leftmost ("6789" to 2 gives "67").
            if (editCount < valueSize)
            {
                // trim leading if integer digit, trailing if floating point value
                value = integerDigit
                            ? text.Substring(valueSize - editCount)
                            : text.Substring(0, editCount);
            }
            else if (valueSize < editCount)
            {
                // Too few: prompts pad on the left for integer parts ("7" to 3 gives "__7") and on
                // the right for fractions ("5" to 2 gives "5_"); equal lengths return text
                // unchanged.
                for (int x = 0; x < editCount - valueSize; x++)
                {
                    // add leading if integer digit, trailing if floating point value
                    if (integerDigit)
                    {
                        value = _maskedTextProvider.PromptChar.ToString() + value;
                    }
                    else
                    {
                        value += _maskedTextProvider.PromptChar.ToString();
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// 텍스트 유형의 숫자를 포맷화
        /// </summary>
        /// <param name="value">값</param>
        /// <returns>포맷화된 숫자</returns>
        private string FormatTextToNumericValue(string value)
        {
            if (IsNullMaskedProvider())
            {
                return value;
            }

            var str = value;

            switch (TextType)
            {
                case TextBoxType.Integer:
                case TextBoxType.Long:
                case TextBoxType.Byte:
                case TextBoxType.UInt32:
                case TextBoxType.UInt64:
                case TextBoxType.IntDec:
                case TextBoxType.Hexadecimal:
                    // Leading prompts are dropped and the rest become zeros: "__7" gives "7",
                    // "1_5" gives "105" and "7__" gives "700".
                    str = str.TrimStart(_maskedTextProvider.PromptChar);
                    str = str.Replace(_maskedTextProvider.PromptChar, ZeroLetter);
                    break;

                case TextBoxType.Double:
                case TextBoxType.Float:
                    // Prompts are trimmed at both ends before inner gaps are zero-filled, and a
                    // dangling dot is removed: "__7.__" becomes "7." and then "7", while "__7.5_"
                    // becomes "7.5".
                    str = str.Trim(_maskedTextProvider.PromptChar);
                    str = str.Replace(_maskedTextProvider.PromptChar, ZeroLetter);
                    if (str.Length > 0 && str[str.Length - 1] == Dot)
                    {
                        str = str.Remove(str.Length - 1);
                    }
                    break;
                default:
                    // Other types keep their layout, with prompts shown as spaces.
                    str = str.Replace(_maskedTextProvider.PromptChar, Space);
                    break;
            }

            return str;
        }

        /// <summary>
        /// 값을 사용하는 텍스트를 업데이트
        /// </summary>
        /// <param name="value">값</param>
        private void UpdateTextFromValue(string value)
        {
            var text = value;
            if (!IsNullMaskedProvider())
            {
                // With a provider, Value is padded to the mask, loaded with Set and read back as
                // the display string with prompts; without one Value is shown as is.
                text = FormatNumericValue(value);
                _maskedTextProvider.Set(text);
                text = _maskedTextProvider.ToDisplayString();
            }
            Text = text;
        }

        /// <summary>
        /// 원본 값을 사용하는 string format 업데이트
        /// </summary>
        /// <param name="value">값</param>
        private void UpdateOriginalValue(string value)
        {
            var tempValue = value;
            try
            {
                // Numeric and DateTime values are parsed with Culture and re-rendered with
                // DisplayFormat; for Double with "F2" under a culture using '.' decimals, "3.5"
                // becomes "3.50". Other types keep the raw value.
                switch (TextType)
                {
                    case TextBoxType.Integer:
                        tempValue = Convert.ToInt32(value, Culture).ToString(DisplayFormat, Culture);
                        break;
                    case TextBoxType.Double:
                        tempValue = Convert.ToDouble(value, Culture).ToString(DisplayFormat, Culture);
                        break;
                    case TextBoxType.Float:
                        tempValue = Convert.ToSingle(value, Culture).ToString(DisplayFormat, Culture);
                        break;
                    case TextBoxType.Long:
                        tempValue = Convert.ToInt64(value, Culture).ToString(DisplayFormat, Culture);
                        break;
                    case TextBoxType.Byte:
                        tempValue = Convert.ToByte(value, Culture).ToString(DisplayFormat, Culture);
                        break;
                    case TextBoxType.UInt32:
                        tempValue = Convert.ToUInt32(value, Culture).ToString(DisplayFormat, Culture);
                        break;
                    case TextBoxType.UInt64:
                        tempValue = Convert.ToUInt64(value, Culture).ToString(DisplayFormat, Culture);
                        break;

                    case TextBoxType.DateTime:
                        tempValue = DateTime.Parse(value, Culture).ToString(DisplayFormat, Culture);
                        break;
                }
            }
            catch (Exception)
            {
                // Any parse or format failure falls back to the raw value, so a string that does
                // not match TextType is still displayed.
                tempValue = value;
            }
            _originalValue = tempValue;
        }

        /// <summary>
        /// Text 바인딩이 지정된 숫자 형식을 따르지 않는 경우, 값에 바인딩 업데이트.
        /// </summary>
        private void UpdateValueFromText()
        {
            if (IsNullMaskedProvider())
            {
                // Without a mask the raw Text is committed.
                UpdateValueFromText(Text);
            }
            else
            {
                // Nothing typed since the last sync: Text is restored to the formatted original
                // and Value is left alone.
                if (!_modified)
                {
                    Text = _originalValue;
                    return;
                }

                // Prompts are converted out before committing; the flag is cleared here as well
                // because an unchanged Value never reaches SetTextFromValue.
                var value = FormatTextToNumericValue(Text);
                UpdateValueFromText(value);
                _modified = false;
            }
        }


        /// <summary>
        /// 텍스트로 값을 업데이트해줌
        /// </summary>
        /// <param name="value">값</param>
        private void UpdateValueFromText(string value)
        {
            // Case-sensitive comparison under Culture, or the current culture when null. An equal
            // string would not raise the Value callback, so Text is restored directly; a different
            // one is assigned and OnValueChanged redraws.
            if (String.Compare(Value, value, false, Culture ?? CultureInfo.CurrentCulture) == 0)
            {
                Text = _originalValue;
            }
            else
            {
                Value = value;
            }
        }

        #endregion

        #region EditMode Enum

        /// <summary>
        /// 입력 허용 여부를 설정하기 위한 enum
        /// </summary>
        public enum EditMode
        {
            /// <summary>
            /// Edit is set on focus and Display on focus loss; the constructor starts in Display.
            /// </summary>
            Edit,
            Display
        }

        #endregion
    }

}
