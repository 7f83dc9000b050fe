/*
 * Checks DbHelper's rules on AppSettings.db directly. Sql and AddStatistic are the seeding helpers
 * that the UI test classes also use. Sql takes a connection from DbConnectionManager and releases
 * it in finally, even when the statement throws. Each test first clears the table it checks,
 * because the database is shared for the whole run.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using DualQrScreen.Common;
using Xunit;

namespace DualQrScreen.Tests
{
	/// <summary>The rules of AppSettings.db that the catalog, schedule and statistics jobs rest on.</summary>
	public class DbHelperTests
	{
		public static void Sql(string sql, params object[] args)
		{
			SQLiteConnection conn = DbConnectionManager.Open();
			try
			{
				using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
				{
					// Argument i binds to @p{i}, so the SQL must name its parameters @p0, @p1 and
					// so on, in argument order.
					for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				DbConnectionManager.Release(conn);
			}
		}

		public static long UnixSeconds(DateTime time)
		{
			// Seconds since 1970-01-01 with no time-zone conversion; for example, 1970-01-02 00:00
			// gives 86400.
			return (long)(time - new DateTime(1970, 1, 1)).TotalSeconds;
		}

		public static void AddStatistic(DateTime date, long catalogId, string catalogName, int isSent = 0)
		{
			// Every seeded row runs 10:00:00 to 10:00:10 with TotalRunningTime 10 and schedule 0,
			// which the sent-marking and duration checks rely on.
			Sql("INSERT INTO Statistics (ScheduleId, ScheduleName, CatalogName, CatalogId, Date, StartTime, EndTime, StartTimeRunning, EndTimeRunning, TotalRunningTime, IsSent) VALUES (0, '', @p0, @p1, @p2, '10:00:00', '10:00:10', 'a', 'b', 10, @p3)", catalogName, catalogId, UnixSeconds(date), isSent);
		}

		[Fact]
		public void ClearingTheCatalogKeepsManualRowsUnlessAsked()
		{
			DbHelper.ClearCatalogItems(true);
			DbHelper.InsertCatalogItem(new CatalogItem { ImageName = "manual", IsManual = 1, Position = 1 });
			DbHelper.InsertCatalogItem(new CatalogItem { ImageName = "packet", IsManual = 0, Position = 2 });
			// Only rows with IsManual 1 survive a clear with false. GetMaxCatalogPosition then
			// follows the remaining rows and gives 0 once none are left.
			DbHelper.ClearCatalogItems(false);
			Assert.Equal(new[] { "manual" }, DbHelper.GetAllCatalogItems().Select(i => i.ImageName));
			Assert.Equal(1, DbHelper.GetMaxCatalogPosition());
			DbHelper.ClearCatalogItems(true);
			Assert.Empty(DbHelper.GetAllCatalogItems());
			Assert.Equal(0, DbHelper.GetMaxCatalogPosition());
		}

		[Fact]
		public void ScheduleTimesOverlapOnlyWithOtherSchedulers()
		{
			DbHelper.ClearScheduleCatalogItems(true);
			DbHelper.InsertScheduleCatalogItem(new ScheduleCatalogItem { SchedulerName = "Morning", StartTime = "06:00:00", EndTime = "10:00:00" });
			long morningId = DbHelper.GetAllScheduleCatalogItems()[0].Id;

			// 09:00 to 11:00 overlaps Morning's 06:00 to 10:00, and the conflicting item is
			// returned through the out parameter.
			Assert.True(DbHelper.CheckScheduleTimeOverlap("09:00:00", "11:00:00", "Lunch", 0, out ScheduleCatalogItem conflict));
			Assert.Equal("Morning", conflict.SchedulerName);
			// A start equal to another schedule's end is not an overlap, so the end time is
			// exclusive.
			Assert.False(DbHelper.CheckScheduleTimeOverlap("10:00:00", "12:00:00", "Lunch", 0, out _));
			// A name differing only in case counts as the same scheduler, so it cannot conflict
			// with itself.
			Assert.False(DbHelper.CheckScheduleTimeOverlap("07:00:00", "08:00:00", "morning", 0, out _));
			// Passing Morning's own id excludes that row from the check.
			Assert.False(DbHelper.CheckScheduleTimeOverlap("07:00:00", "08:00:00", "Lunch", morningId, out _));
		}

		[Fact]
		public void StatisticsFilterByDaysAndKeywordAndLeaveTheQueueOnceSent()
		{
			DbHelper.DeleteStatisticsOlderThanDays(-2);
			DateTime today = DateTime.Now.Date.AddHours(12);
			AddStatistic(today, 7, "Breakfast");
			AddStatistic(today, 8, "Dinner");
			AddStatistic(today.AddDays(-10), 9, "Breakfast");

			// A one-day window gives today's two rows; the row 10 days back falls outside it.
			Assert.Equal(2, DbHelper.GetStatisticsFiltered(today.AddDays(-1), today, "").Count);
			// The keyword matches part of the catalog name: "Break" finds Breakfast.
			Assert.Equal(new long[] { 7 }, DbHelper.GetStatisticsFiltered(today.AddDays(-1), today, "Break").Select(s => s.CatalogId));
			Assert.Equal(2, DbHelper.GetStatisticsFiltered(today.AddDays(-30), today, "Break").Count);

			// Marks sent the row matching this date, catalog 7 and schedule 0, leaving 8 and 9
			// queued.
			DbHelper.MarkStatisticsAsSent(UnixSeconds(today), 7, 0);
			Assert.Equal(new long[] { 8, 9 }, DbHelper.GetUnsentStatistics().Select(s => s.CatalogId).OrderBy(id => id));

			// Only the 10-day-old row is older than 7 days, and the return value is the number of
			// rows deleted.
			Assert.Equal(1, DbHelper.DeleteStatisticsOlderThanDays(7));
			Assert.Equal(2, DbHelper.GetStatisticsFiltered(null, null, "").Count);
		}

		[Fact]
		public void SettingsReadBackTheirDefaultUntilSaved()
		{
			// Saving null makes GetHtmlSleepSeconds fall back to its default of 10.
			DbHelper.SaveSetting("HtmlSleepDurationSeconds", null);
			Assert.Equal(10, DbHelper.GetHtmlSleepSeconds());
			Assert.Equal("fallback", DbHelper.GetSetting("NoSuchKey-" + Guid.NewGuid(), "fallback"));
			DbHelper.SaveSetting("HtmlSleepDurationSeconds", "25");
			Assert.Equal(25, DbHelper.GetHtmlSleepSeconds());
			DbHelper.SetTimedScreens(new List<string> { "Menu", "Promo" });
			// The returned set compares names ignoring case, so "menu" and "PROMO" match the saved
			// "Menu" and "Promo".
			Assert.True(DbHelper.GetTimedScreens().SetEquals(new[] { "menu", "PROMO" }));
		}
	}
}
