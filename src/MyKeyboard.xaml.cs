/*
 * An on-screen keyboard window builds a string in textBox from button presses, either through
 * ordinary mouse events or through gaze activation from the Tobii interaction library.
 * Window_Loaded picks one of these input paths from MyGlobals.TobiiLoadingFailed. Every letter
 * key, and the space key, goes to Key_Click, which appends that button's Content. btnToggle swaps
 * the thirty keys between a letter layout and a digit layout, and btnCase changes letter case by
 * rewriting each key's Content. OK, Close and the Return key set DialogResult, so a caller using
 * ShowDialog gets true or false back and reads the text from the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Tobii.TecSDK.Client;
using Tobii.TecSDK.Client.Interaction.Wpf;

namespace YoubiiTube {
	/// <summary>
	/// Interaction logic for keyboard.xaml
	/// </summary>
	public partial class MyKeyboard : Window {
		/// <summary>
		/// Static, so one value is shared by every MyKeyboard instance and lasts beyond any single
		/// window; it starts as true.
		/// </summary>
		public static Boolean canceled = true;

		/// <summary>
		/// InitializeComponent creates k1 to k30, textBox and the other named controls, so it must
		/// run before any handler here touches them.
		/// </summary>
		public MyKeyboard() {
			InitializeComponent();
		}

		/// <summary>
		/// Button Content is an object, and string concatenation uses its text form, so the blank
		/// keys of the digit layout append nothing. Focusing the box and moving the caret to the
		/// end lets typing on a physical keyboard carry on after the new character. For example,
		/// "ab" plus key "c" gives "abc" with the caret at 3.
		/// </summary>
		private void Key_Click(Object sender, RoutedEventArgs e) {
			textBox.Text += (sender as Button).Content;
			textBox.Focus();
			textBox.CaretIndex = textBox.Text.Length;
		}

		/// <summary>
		/// Setting DialogResult to false makes the caller's ShowDialog return false.
		/// </summary>
		private void btnClose_Click(Object sender, RoutedEventArgs e) {
			this.DialogResult = false;
			this.Close();
		}

		/// <summary>
		/// textBox_KeyDown also calls this with null arguments, so it must not read sender or e.
		/// </summary>
		private void btnOK_Click(Object sender, RoutedEventArgs e) {
			this.DialogResult = true;
			this.Close();
		}

		/// <summary>
		/// The window resource "tobiiStyle" is applied to every key and command control. If
		/// TryFindResource finds nothing, each Style is set to null and the controls fall back to
		/// their default look. The handlers are then registered as activation targets, which lets
		/// the images, not just the buttons, respond.
		/// </summary>
		private void SetKeyboardTobiiCode() {
			Style style = this.TryFindResource("tobiiStyle") as Style;
			k1.Style = style; k2.Style = style; k3.Style = style; k4.Style = style; k5.Style = style; k6.Style = style; k7.Style = style; k8.Style = style;
			k9.Style = style; k10.Style = style; k11.Style = style; k12.Style = style; k13.Style = style; k14.Style = style; k15.Style = style; k16.Style = style;
			k17.Style = style; k18.Style = style; k19.Style = style; k20.Style = style; k21.Style = style; k22.Style = style; k23.Style = style; k24.Style = style;
			k25.Style = style; k26.Style = style; k27.Style = style; k28.Style = style; k29.Style = style; k30.Style = style;
			btnCase.Style = style; btnSpace.Style = style; btnToggle.Style = style;
			btnOK.Style = style; btnClose.Style = style; imgClear.Style = style; imgDeleteLast.Style = style;

			// These pairings mirror the mouse path in Window_Loaded, so each control runs the same
			// handler whichever input path is active.
			WindowBoundInteraction.AddActivateHandler(btnCase, btnCase_Click);
			WindowBoundInteraction.AddActivateHandler(btnSpace, Key_Click);
			WindowBoundInteraction.AddActivateHandler(btnToggle, btnToggle_Click);
			WindowBoundInteraction.AddActivateHandler(btnOK, btnOK_Click);
			WindowBoundInteraction.AddActivateHandler(btnClose, btnClose_Click);
			WindowBoundInteraction.AddActivateHandler(imgClear, imgClear_MouseDown);
			WindowBoundInteraction.AddActivateHandler(imgDeleteLast, imgDeleteLast_MouseDown);
			WindowBoundInteraction.AddActivateHandler(k1, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k2, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k3, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k4, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k5, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k6, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k7, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k8, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k9, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k10, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k11, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k12, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k13, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k14, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k15, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k16, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k17, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k18, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k19, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k20, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k21, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k22, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k23, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k24, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k25, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k26, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k27, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k28, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k29, Key_Click);
			WindowBoundInteraction.AddActivateHandler(k30, Key_Click);
		}

		/// <summary>
		/// Only one of the two input paths is wired on each load. The mouse path hooks Click on the
		/// buttons and MouseDown on the two images and on OK and Close. The other path uses gaze
		/// activation through SetKeyboardTobiiCode.
		/// </summary>
		private void Window_Loaded(Object sender, RoutedEventArgs e) {
			if (MyGlobals.TobiiLoadingFailed) {// Activate when no Tobii dlls found
				k1.Click += new RoutedEventHandler(Key_Click);
				k2.Click += new RoutedEventHandler(Key_Click);
				k3.Click += new RoutedEventHandler(Key_Click);
				k4.Click += new RoutedEventHandler(Key_Click);
				k5.Click += new RoutedEventHandler(Key_Click);
				k6.Click += new RoutedEventHandler(Key_Click);
				k7.Click += new RoutedEventHandler(Key_Click);
				k8.Click += new RoutedEventHandler(Key_Click);
				k9.Click += new RoutedEventHandler(Key_Click);
				k10.Click += new RoutedEventHandler(Key_Click);
				k11.Click += new RoutedEventHandler(Key_Click);
				k12.Click += new RoutedEventHandler(Key_Click);
				k13.Click += new RoutedEventHandler(Key_Click);
				k14.Click += new RoutedEventHandler(Key_Click);
				k15.Click += new RoutedEventHandler(Key_Click);
				k16.Click += new RoutedEventHandler(Key_Click);
				k17.Click += new RoutedEventHandler(Key_Click);
				k18.Click += new RoutedEventHandler(Key_Click);
				k19.Click += new RoutedEventHandler(Key_Click);
				k20.Click += new RoutedEventHandler(Key_Click);
				k21.Click += new RoutedEventHandler(Key_Click);
				k22.Click += new RoutedEventHandler(Key_Click);
				k23.Click += new RoutedEventHandler(Key_Click);
				k24.Click += new RoutedEventHandler(Key_Click);
				k25.Click += new RoutedEventHandler(Key_Click);
				k26.Click += new RoutedEventHandler(Key_Click);
				k27.Click += new RoutedEventHandler(Key_Click);
				k28.Click += new RoutedEventHandler(Key_Click);
				k29.Click += new RoutedEventHandler(Key_Click);
				k30.Click += new RoutedEventHandler(Key_Click);
				btnCase.Click += new RoutedEventHandler(btnCase_Click);
				btnSpace.Click += new RoutedEventHandler(Key_Click);
				btnToggle.Click += new RoutedEventHandler(btnToggle_Click);
				// These handlers take RoutedEventArgs, and MouseButtonEventArgs derives from it,
				// so delegate parameter contravariance lets the same methods serve as
				// MouseButtonEventHandler.
				btnOK.MouseDown += new System.Windows.Input.MouseButtonEventHandler(btnOK_Click);
				btnClose.MouseDown += new System.Windows.Input.MouseButtonEventHandler(btnClose_Click);
				imgClear.MouseDown += new System.Windows.Input.MouseButtonEventHandler(imgClear_MouseDown);
				imgDeleteLast.MouseDown += new System.Windows.Input.MouseButtonEventHandler(imgDeleteLast_MouseDown);
			} else {//Activate if Tobii dlls found
				SetKeyboardTobiiCode();
			}
			// Keyboard focus in textBox lets physical keys type there and lets Return reach
			// textBox_KeyDown. Topmost keeps the window above other windows.
			textBox.Focus();
			Topmost = true;//always on top 
		}

		/// <summary>
		/// Return behaves like OK: the window closes and the caller gets DialogResult true.
		/// </summary>
		private void textBox_KeyDown(Object sender, System.Windows.Input.KeyEventArgs e) {
			if (e.Key == System.Windows.Input.Key.Return) {
				btnOK_Click(null, null);
			}
		}


		private void imgClear_MouseDown(Object sender, RoutedEventArgs e) {
			textBox.Clear();
		}

		/// <summary>
		/// The early return is needed because on an empty string, Remove(Length - 1) becomes
		/// Remove(-1), which throws ArgumentOutOfRangeException. Assigning Text resets the caret,
		/// so focus and the caret are restored afterwards. For example, "abc" becomes "ab" with the
		/// caret at 2.
		/// </summary>
		private void imgDeleteLast_MouseDown(Object sender, RoutedEventArgs e) {
			if (textBox.Text.Length == 0) return;
			String s = textBox.Text;
			s = s.Remove(s.Length - 1);
			textBox.Text = s;
			textBox.Focus();
			textBox.CaretIndex = textBox.Text.Length;
		}

		/// <summary>
		/// Each key's Content must be a string: "as String" yields null for anything else, and the
		/// ToUpper call then throws NullReferenceException. ToUpper uses the current culture, so
		/// "æ" becomes "Æ". Digits, "." and empty keys are left unchanged.
		/// </summary>
		private void KeysToUpper() {
			k1.Content = (k1.Content as String).ToUpper();
			k2.Content = (k2.Content as String).ToUpper();
			k3.Content = (k3.Content as String).ToUpper();
			k4.Content = (k4.Content as String).ToUpper();
			k5.Content = (k5.Content as String).ToUpper();
			k6.Content = (k6.Content as String).ToUpper();
			k7.Content = (k7.Content as String).ToUpper();
			k8.Content = (k8.Content as String).ToUpper();
			k9.Content = (k9.Content as String).ToUpper();
			k10.Content = (k10.Content as String).ToUpper();
			k11.Content = (k11.Content as String).ToUpper();
			k12.Content = (k12.Content as String).ToUpper();
			k13.Content = (k13.Content as String).ToUpper();
			k14.Content = (k14.Content as String).ToUpper();
			k15.Content = (k15.Content as String).ToUpper();
			k16.Content = (k16.Content as String).ToUpper();
			k17.Content = (k17.Content as String).ToUpper();
			k18.Content = (k18.Content as String).ToUpper();
			k19.Content = (k19.Content as String).ToUpper();
			k20.Content = (k20.Content as String).ToUpper();
			k21.Content = (k21.Content as String).ToUpper();
			k22.Content = (k22.Content as String).ToUpper();
			k23.Content = (k23.Content as String).ToUpper();
			k24.Content = (k24.Content as String).ToUpper();
			k25.Content = (k25.Content as String).ToUpper();
			k26.Content = (k26.Content as String).ToUpper();
			k27.Content = (k27.Content as String).ToUpper();
			k28.Content = (k28.Content as String).ToUpper();
			k29.Content = (k29.Content as String).ToUpper();
			k30.Content = (k30.Content as String).ToUpper();
		}

		/// <summary>
		/// This is the inverse of KeysToUpper and has the same rule that every key must hold a
		/// string.
		/// </summary>
		private void KeysToLower() {
			k1.Content = (k1.Content as String).ToLower();
			k2.Content = (k2.Content as String).ToLower();
			k3.Content = (k3.Content as String).ToLower();
			k4.Content = (k4.Content as String).ToLower();
			k5.Content = (k5.Content as String).ToLower();
			k6.Content = (k6.Content as String).ToLower();
			k7.Content = (k7.Content as String).ToLower();
			k8.Content = (k8.Content as String).ToLower();
			k9.Content = (k9.Content as String).ToLower();
			k10.Content = (k10.Content as String).ToLower();
			k11.Content = (k11.Content as String).ToLower();
			k12.Content = (k12.Content as String).ToLower();
			k13.Content = (k13.Content as String).ToLower();
			k14.Content = (k14.Content as String).ToLower();
			k15.Content = (k15.Content as String).ToLower();
			k16.Content = (k16.Content as String).ToLower();
			k17.Content = (k17.Content as String).ToLower();
			k18.Content = (k18.Content as String).ToLower();
			k19.Content = (k19.Content as String).ToLower();
			k20.Content = (k20.Content as String).ToLower();
			k21.Content = (k21.Content as String).ToLower();
			k22.Content = (k22.Content as String).ToLower();
			k23.Content = (k23.Content as String).ToLower();
			k24.Content = (k24.Content as String).ToLower();
			k25.Content = (k25.Content as String).ToLower();
			k26.Content = (k26.Content as String).ToLower();
			k27.Content = (k27.Content as String).ToLower();
			k28.Content = (k28.Content as String).ToLower();
			k29.Content = (k29.Content as String).ToLower();
			k30.Content = (k30.Content as String).ToLower();
		}

		/// <summary>
		/// An empty btnCase is how btnToggle marks the digit layout, so case switching does nothing
		/// there. The direction is read from k1 alone: "a" means the keys are lowercase, so they
		/// all go to upper case. Any other value, such as "A", sends them all back to lower case.
		/// </summary>
		private void btnCase_Click(Object sender, RoutedEventArgs e) {
			if (btnCase.Content as String == "") return;

			if (k1.Content as String == "a")
				KeysToUpper();
			else
				KeysToLower();
		}

		/// <summary>
		/// The layout is detected from k3 ignoring case, so both "c" and "C" count as the letter
		/// layout, while "1" means the digit layout. The digit layout places 1–8 and 9–0 on the
		/// middle keys and blanks the rest, and it empties btnCase. Switching back restores
		/// lowercase letters and "^" on btnCase, which re-enables case switching.
		/// </summary>
		private void btnToggle_Click(Object sender, RoutedEventArgs e) {
			if ((k3.Content as String).ToLower() == "c") {
				k1.Content = "";		k2.Content = "";		k3.Content = "1";		k4.Content = "2";		k5.Content = "3";	k6.Content = "4";		k7.Content = "";	k8.Content = "";
				k9.Content = "";		k10.Content = "";	k11.Content = "5";	k12.Content = "6";	k13.Content = "7";	k14.Content = "8";	k15.Content = "";	k16.Content = "";
				k17.Content = "";		k18.Content = "";	k19.Content = "";		k20.Content = "9";	k21.Content = "0";	k22.Content = "";		k23.Content = "";	k24.Content = "";
				k25.Content = "";		k26.Content = "";	k27.Content = "";		k28.Content = "";		k29.Content = "";		k30.Content = "";
				btnCase.Content = "";
				btnToggle.Content = "abc";
			} else {
				k1.Content = "a";		k2.Content = "b";		k3.Content = "c";		k4.Content = "d";		k5.Content = "e";		k6.Content = "f";		k7.Content = "g";		k8.Content = "h";
				k9.Content = "i";		k10.Content = "j";	k11.Content = "k";	k12.Content = "l";	k13.Content = "m";	k14.Content = "n";	k15.Content = "o";	k16.Content = "p";
				k17.Content = "q";	k18.Content = "r";	k19.Content = "s";	k20.Content = "t";	k21.Content = "u";	k22.Content = "v";	k23.Content = "w";	k24.Content = "x";
				k25.Content = "y";	k26.Content = "z";	k27.Content = "æ";	k28.Content = "ø";	k29.Content = "å";	k30.Content = ".";
				btnCase.Content = "^";
				btnToggle.Content = "123";
				KeysToLower();
			}
		}

		private void textBox_TextChanged(Object sender, TextChangedEventArgs e) {

		}
	}
}
