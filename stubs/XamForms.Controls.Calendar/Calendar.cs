// Stand-in for the XamForms.Controls.Calendar package (not served by any registry here): the month
// calendar view's state, which the platform stand-in shows as one line (month, selected day).
// SelectDate(DateTime) is what a tap on a day does: it sets SelectedDate, raises DateClicked and
// executes DateCommand with the date. StartDate is the month shown (that of SelectedDate). The
// look properties the app's XAML sets are plain bindable properties.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class Calendar : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate),
            typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay,
            coerceValue: (b, v) => ((DateTime?)v)?.Date, propertyChanged: (b, o, n) => ((Calendar)b).OnSelectedDateChanged());
        public static readonly BindableProperty SpecialDatesProperty = Bindable<List<SpecialDate>>(nameof(SpecialDates), null);
        public static readonly BindableProperty DateCommandProperty = BindableProperty.Create(nameof(DateCommand),
            typeof(ICommand), typeof(Calendar), null);
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate),
            typeof(DateTime), typeof(Calendar), FirstOfMonth(DateTime.Today),
            coerceValue: (b, v) => FirstOfMonth((DateTime)v));
        public static readonly BindableProperty StartDayProperty = Bindable(nameof(StartDay), DayOfWeek.Sunday);
        public static readonly BindableProperty ShowNumberOfWeekProperty = Bindable(nameof(ShowNumberOfWeek), false);
        public static readonly BindableProperty BorderWidthProperty = Bindable(nameof(BorderWidth), 1);
        public static readonly BindableProperty SelectedBorderWidthProperty = Bindable(nameof(SelectedBorderWidth), 1);
        public static readonly BindableProperty BorderColorProperty = Bindable(nameof(BorderColor), Color.Default);
        public static readonly BindableProperty DisabledBorderColorProperty = Bindable(nameof(DisabledBorderColor), Color.Default);
        public static readonly BindableProperty DatesBackgroundColorProperty = Bindable(nameof(DatesBackgroundColor), Color.Default);
        public static readonly BindableProperty DatesBackgroundColorOutsideMonthProperty = Bindable(nameof(DatesBackgroundColorOutsideMonth), Color.Default);
        public static readonly BindableProperty DatesTextColorProperty = Bindable(nameof(DatesTextColor), Color.Default);
        public static readonly BindableProperty WeekdaysTextColorProperty = Bindable(nameof(WeekdaysTextColor), Color.Default);
        public static readonly BindableProperty SelectedTextColorProperty = Bindable(nameof(SelectedTextColor), Color.Default);
        public static readonly BindableProperty SelectedBackgroundColorProperty = Bindable(nameof(SelectedBackgroundColor), Color.Default);
        public static readonly BindableProperty TitleLabelTextColorProperty = Bindable(nameof(TitleLabelTextColor), Color.Default);
        public static readonly BindableProperty TitleLabelFontAttributesProperty = Bindable(nameof(TitleLabelFontAttributes), FontAttributes.None);
        public static readonly BindableProperty TitleLabelFontFamilyProperty = Bindable<string>(nameof(TitleLabelFontFamily), null);
        public static readonly BindableProperty TitleLabelHorizontalTextAlignmentProperty = Bindable(nameof(TitleLabelHorizontalTextAlignment), TextAlignment.Center);
        public static readonly BindableProperty TitleLeftArrowTextColorProperty = Bindable(nameof(TitleLeftArrowTextColor), Color.Default);
        public static readonly BindableProperty TitleLeftArrowFontFamilyProperty = Bindable<string>(nameof(TitleLeftArrowFontFamily), null);
        public static readonly BindableProperty TitleRightArrowTextColorProperty = Bindable(nameof(TitleRightArrowTextColor), Color.Default);
        public static readonly BindableProperty TitleRightArrowFontFamilyProperty = Bindable<string>(nameof(TitleRightArrowFontFamily), null);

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

        /// <summary>The month shown (always its first day).</summary>
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public DayOfWeek StartDay { get { return Get<DayOfWeek>(StartDayProperty); } set { SetValue(StartDayProperty, value); } }
        public bool ShowNumberOfWeek { get { return Get<bool>(ShowNumberOfWeekProperty); } set { SetValue(ShowNumberOfWeekProperty, value); } }
        public int BorderWidth { get { return Get<int>(BorderWidthProperty); } set { SetValue(BorderWidthProperty, value); } }
        public int SelectedBorderWidth { get { return Get<int>(SelectedBorderWidthProperty); } set { SetValue(SelectedBorderWidthProperty, value); } }
        public Color BorderColor { get { return Get<Color>(BorderColorProperty); } set { SetValue(BorderColorProperty, value); } }
        public Color DisabledBorderColor { get { return Get<Color>(DisabledBorderColorProperty); } set { SetValue(DisabledBorderColorProperty, value); } }
        public Color DatesBackgroundColor { get { return Get<Color>(DatesBackgroundColorProperty); } set { SetValue(DatesBackgroundColorProperty, value); } }
        public Color DatesBackgroundColorOutsideMonth { get { return Get<Color>(DatesBackgroundColorOutsideMonthProperty); } set { SetValue(DatesBackgroundColorOutsideMonthProperty, value); } }
        public Color DatesTextColor { get { return Get<Color>(DatesTextColorProperty); } set { SetValue(DatesTextColorProperty, value); } }
        public Color WeekdaysTextColor { get { return Get<Color>(WeekdaysTextColorProperty); } set { SetValue(WeekdaysTextColorProperty, value); } }
        public Color SelectedTextColor { get { return Get<Color>(SelectedTextColorProperty); } set { SetValue(SelectedTextColorProperty, value); } }
        public Color SelectedBackgroundColor { get { return Get<Color>(SelectedBackgroundColorProperty); } set { SetValue(SelectedBackgroundColorProperty, value); } }
        public Color TitleLabelTextColor { get { return Get<Color>(TitleLabelTextColorProperty); } set { SetValue(TitleLabelTextColorProperty, value); } }
        public FontAttributes TitleLabelFontAttributes { get { return Get<FontAttributes>(TitleLabelFontAttributesProperty); } set { SetValue(TitleLabelFontAttributesProperty, value); } }
        public string TitleLabelFontFamily { get { return Get<string>(TitleLabelFontFamilyProperty); } set { SetValue(TitleLabelFontFamilyProperty, value); } }
        public TextAlignment TitleLabelHorizontalTextAlignment { get { return Get<TextAlignment>(TitleLabelHorizontalTextAlignmentProperty); } set { SetValue(TitleLabelHorizontalTextAlignmentProperty, value); } }
        public Color TitleLeftArrowTextColor { get { return Get<Color>(TitleLeftArrowTextColorProperty); } set { SetValue(TitleLeftArrowTextColorProperty, value); } }
        public string TitleLeftArrowFontFamily { get { return Get<string>(TitleLeftArrowFontFamilyProperty); } set { SetValue(TitleLeftArrowFontFamilyProperty, value); } }
        public Color TitleRightArrowTextColor { get { return Get<Color>(TitleRightArrowTextColorProperty); } set { SetValue(TitleRightArrowTextColorProperty, value); } }
        public string TitleRightArrowFontFamily { get { return Get<string>(TitleRightArrowFontFamilyProperty); } set { SetValue(TitleRightArrowFontFamilyProperty, value); } }

        /// <summary>What a tap on a day does: select it, raise DateClicked, run DateCommand(date).</summary>
        public void SelectDate(DateTime date)
        {
            date = date.Date;
            SelectedDate = date;
            DateClicked?.Invoke(this, new DateTimeEventArgs { DateTime = date });
            var command = DateCommand;
            if (command != null && command.CanExecute(date))
            {
                command.Execute(date);
            }
        }

        private static BindableProperty Bindable<T>(string name, T defaultValue)
        {
            return BindableProperty.Create(name, typeof(T), typeof(Calendar), defaultValue);
        }

        private static DateTime FirstOfMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        private T Get<T>(BindableProperty property)
        {
            return (T)GetValue(property);
        }

        private void OnSelectedDateChanged()
        {
            if (SelectedDate.HasValue && FirstOfMonth(SelectedDate.Value) != StartDate)
            {
                StartDate = SelectedDate.Value;
            }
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
