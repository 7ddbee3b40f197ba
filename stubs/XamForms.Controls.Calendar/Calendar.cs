// Stand-in for the XamForms.Controls.Calendar package (not served by any registry here): the month
// calendar view. It shows a title row ("<", month, ">") and the month as a text grid (selected days
// in [ ], special dates marked *). SelectDate(DateTime) is what a tap on a day does: it sets
// SelectedDate, raises DateClicked and executes DateCommand with the date. StartDate is the month
// shown; NextMonth()/PreviousMonth() (the arrow buttons) move it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class Calendar : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate),
            typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay,
            coerceValue: (b, v) => ((DateTime?)v)?.Date, propertyChanged: (b, o, n) => ((Calendar)b).OnSelectedDateChanged());
        public static readonly BindableProperty SpecialDatesProperty = Redrawing<List<SpecialDate>>(nameof(SpecialDates), null);
        public static readonly BindableProperty DateCommandProperty = BindableProperty.Create(nameof(DateCommand),
            typeof(ICommand), typeof(Calendar), null);
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate),
            typeof(DateTime), typeof(Calendar), FirstOfMonth(DateTime.Today),
            coerceValue: (b, v) => FirstOfMonth((DateTime)v), propertyChanged: (b, o, n) => ((Calendar)b).Refresh());
        public static readonly BindableProperty StartDayProperty = Redrawing(nameof(StartDay), DayOfWeek.Sunday);
        public static readonly BindableProperty ShowNumberOfWeekProperty = Redrawing(nameof(ShowNumberOfWeek), false);
        public static readonly BindableProperty BorderWidthProperty = Redrawing(nameof(BorderWidth), 1);
        public static readonly BindableProperty SelectedBorderWidthProperty = Redrawing(nameof(SelectedBorderWidth), 1);
        public static readonly BindableProperty BorderColorProperty = Redrawing(nameof(BorderColor), Color.Default);
        public static readonly BindableProperty DisabledBorderColorProperty = Redrawing(nameof(DisabledBorderColor), Color.Default);
        public static readonly BindableProperty DatesBackgroundColorProperty = Redrawing(nameof(DatesBackgroundColor), Color.Default);
        public static readonly BindableProperty DatesBackgroundColorOutsideMonthProperty = Redrawing(nameof(DatesBackgroundColorOutsideMonth), Color.Default);
        public static readonly BindableProperty DatesTextColorProperty = Redrawing(nameof(DatesTextColor), Color.Default);
        public static readonly BindableProperty WeekdaysTextColorProperty = Redrawing(nameof(WeekdaysTextColor), Color.Default);
        public static readonly BindableProperty SelectedTextColorProperty = Redrawing(nameof(SelectedTextColor), Color.Default);
        public static readonly BindableProperty SelectedBackgroundColorProperty = Redrawing(nameof(SelectedBackgroundColor), Color.Default);
        public static readonly BindableProperty TitleLabelTextColorProperty = Redrawing(nameof(TitleLabelTextColor), Color.Default);
        public static readonly BindableProperty TitleLabelFontAttributesProperty = Redrawing(nameof(TitleLabelFontAttributes), FontAttributes.None);
        public static readonly BindableProperty TitleLabelFontFamilyProperty = Redrawing<string>(nameof(TitleLabelFontFamily), null);
        public static readonly BindableProperty TitleLabelHorizontalTextAlignmentProperty = Redrawing(nameof(TitleLabelHorizontalTextAlignment), TextAlignment.Center);
        public static readonly BindableProperty TitleLeftArrowTextColorProperty = Redrawing(nameof(TitleLeftArrowTextColor), Color.Default);
        public static readonly BindableProperty TitleLeftArrowFontFamilyProperty = Redrawing<string>(nameof(TitleLeftArrowFontFamily), null);
        public static readonly BindableProperty TitleRightArrowTextColorProperty = Redrawing(nameof(TitleRightArrowTextColor), Color.Default);
        public static readonly BindableProperty TitleRightArrowFontFamilyProperty = Redrawing<string>(nameof(TitleRightArrowFontFamily), null);

        private readonly Button leftArrow = new Button { Text = "<" };
        private readonly Button rightArrow = new Button { Text = ">" };
        private readonly Label title = new Label { HorizontalOptions = LayoutOptions.FillAndExpand };
        private readonly Label month = new Label();

        public Calendar()
        {
            leftArrow.Clicked += (s, e) => PreviousMonth();
            rightArrow.Clicked += (s, e) => NextMonth();
            Content = new StackLayout
            {
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { leftArrow, title, rightArrow } },
                    month
                }
            };
            Refresh();
        }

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

        public void NextMonth()
        {
            StartDate = StartDate.AddMonths(1);
        }

        public void PreviousMonth()
        {
            StartDate = StartDate.AddMonths(-1);
        }

        private static BindableProperty Redrawing<T>(string name, T defaultValue)
        {
            return BindableProperty.Create(name, typeof(T), typeof(Calendar), defaultValue,
                propertyChanged: (b, o, n) => ((Calendar)b).Refresh());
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
            Refresh();
        }

        private void Refresh()
        {
            title.Text = StartDate.ToString("MMMM yyyy");
            title.TextColor = TitleLabelTextColor;
            title.FontAttributes = TitleLabelFontAttributes;
            title.FontFamily = TitleLabelFontFamily;
            title.HorizontalTextAlignment = TitleLabelHorizontalTextAlignment;
            leftArrow.TextColor = TitleLeftArrowTextColor;
            leftArrow.FontFamily = TitleLeftArrowFontFamily;
            rightArrow.TextColor = TitleRightArrowTextColor;
            rightArrow.FontFamily = TitleRightArrowFontFamily;
            month.Text = MonthText();
            month.TextColor = DatesTextColor;
        }

        private string MonthText()
        {
            var first = StartDate;
            var special = new HashSet<DateTime>((SpecialDates ?? new List<SpecialDate>()).Select(s => s.Date.Date));
            var selected = new HashSet<DateTime>(SelectedDates.Select(d => d.Date));
            if (SelectedDate.HasValue)
            {
                selected.Add(SelectedDate.Value);
            }
            var text = new StringBuilder(ShowNumberOfWeek ? "Wk " : "");
            for (int i = 0; i < 7; i++)
            {
                text.Append(' ').Append(((DayOfWeek)(((int)StartDay + i) % 7)).ToString().Substring(0, 2)).Append(' ');
            }
            int offset = ((int)first.DayOfWeek - (int)StartDay + 7) % 7;
            int days = DateTime.DaysInMonth(first.Year, first.Month);
            for (int cell = -offset; cell < days; cell += 7)
            {
                text.Append('\n');
                if (ShowNumberOfWeek)
                {
                    var inRow = first.AddDays(Math.Max(0, cell));
                    int week = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(inRow, CalendarWeekRule.FirstFourDayWeek, StartDay);
                    text.Append(week.ToString().PadLeft(2)).Append(' ');
                }
                for (int i = cell; i < cell + 7; i++)
                {
                    if (i < 0 || i >= days)
                    {
                        text.Append("    ");
                        continue;
                    }
                    var day = first.AddDays(i);
                    string number = day.Day.ToString().PadLeft(2);
                    text.Append(selected.Contains(day) ? "[" + number + "]"
                        : special.Contains(day) ? " " + number + "*" : " " + number + " ");
                }
            }
            return string.Join("\n", text.ToString().Split('\n').Select(line => line.TrimEnd()));
        }
    }

    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    /// <summary>A date the calendar marks (shown with * in the month grid).</summary>
    public class SpecialDate
    {
        public SpecialDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; set; }
    }
}
