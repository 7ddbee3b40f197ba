// Stand-in for the XamForms.Controls.Calendar package (not served by any registry here): the month
// calendar view's state, which the platform stand-in shows as one line (month, selected day).
// SelectDate(DateTime) is what a tap on a day does: it sets SelectedDate and raises DateClicked.
// The properties the app's XAML binds are bindable properties; the look properties it sets are
// only kept (nothing draws).
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class Calendar : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate),
            typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay);
        public static readonly BindableProperty SpecialDatesProperty = BindableProperty.Create(nameof(SpecialDates),
            typeof(List<SpecialDate>), typeof(Calendar), null);
        public static readonly BindableProperty DateCommandProperty = BindableProperty.Create(nameof(DateCommand),
            typeof(ICommand), typeof(Calendar), null);

        /// <summary>Raised when a day is chosen (SelectDate).</summary>
        public event EventHandler<DateTimeEventArgs> DateClicked;

        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        public List<DateTime> SelectedDates { get; } = new List<DateTime>();

        public List<SpecialDate> SpecialDates
        {
            get { return (List<SpecialDate>)GetValue(SpecialDatesProperty); }
            set { SetValue(SpecialDatesProperty, value); }
        }

        public ICommand DateCommand
        {
            get { return (ICommand)GetValue(DateCommandProperty); }
            set { SetValue(DateCommandProperty, value); }
        }

        public DayOfWeek StartDay { get; set; }
        public bool ShowNumberOfWeek { get; set; }
        public int BorderWidth { get; set; }
        public int SelectedBorderWidth { get; set; }
        public Color BorderColor { get; set; }
        public Color DisabledBorderColor { get; set; }
        public Color DatesBackgroundColor { get; set; }
        public Color DatesBackgroundColorOutsideMonth { get; set; }
        public Color DatesTextColor { get; set; }
        public Color WeekdaysTextColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color SelectedBackgroundColor { get; set; }
        public Color TitleLabelTextColor { get; set; }
        public FontAttributes TitleLabelFontAttributes { get; set; }
        public string TitleLabelFontFamily { get; set; }
        public TextAlignment TitleLabelHorizontalTextAlignment { get; set; }
        public Color TitleLeftArrowTextColor { get; set; }
        public string TitleLeftArrowFontFamily { get; set; }
        public Color TitleRightArrowTextColor { get; set; }
        public string TitleRightArrowFontFamily { get; set; }

        /// <summary>What a tap on a day does: select it and raise DateClicked.</summary>
        public void SelectDate(DateTime date)
        {
            date = date.Date;
            SelectedDate = date;
            DateClicked?.Invoke(this, new DateTimeEventArgs { DateTime = date });
        }
    }

    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    /// <summary>The type of SpecialDates' items (dates the package's calendar marks).</summary>
    public class SpecialDate
    {
    }
}
