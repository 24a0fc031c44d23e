/*
 * Renders TelveLor components with bUnit and checks both their markup and the values they write
 * back. The Authenticate tests share one State object with the component, so they can preset login
 * state and read the Url it records. The BooleanInput and Scaffolder tests bind properties of a
 * Pupil model, fire change events and then assert on the model. The Scaffolder tests all render
 * through one helper, which fixes the ignored property and the class room reference.
 */
using System;
using System.Linq;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using TelveLor;
using TelveLor.Components;
using TelveLor.Scaffolding;
using Xunit;

namespace TelveLor.Tests
{
    public class ComponentTests : BunitContext
    {
        /// <summary>
        /// Has one property per input kind the Scaffolder tests check. Display has no setter, and
        /// the expected labels show it gets no field.
        /// </summary>
        public class Pupil
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public int Age { get; set; }
            public decimal Fee { get; set; }
            public DateTime DateOfBirth { get; set; }
            public bool Active { get; set; }
            public int ClassRoomId { get; set; }
            public string Display => Name;
        }

        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts logged out with a
        /// null Url.
        /// </summary>
        State state = new State();

        public ComponentTests()
        {
            // The factory returns this same object, so the component writes to the instance the
            // asserts read.
            Services.AddScoped(_ => state);
        }

        [Fact]
        public void Authenticate_LoggedOut_ShowsAlertAndKeepsUrl()
        {
            Services.GetRequiredService<NavigationManager>().NavigateTo("grades");

            var cut = Render<Authenticate>(p => p.AddChildContent("<p>content</p>"));

            Assert.Contains("You are not logged in. You need to", cut.Markup);
            Assert.Equal("/login", cut.Find("a").GetAttribute("href"));
            // While logged out, the child paragraph must not render at all.
            Assert.Empty(cut.FindAll("p"));
            Assert.Equal("http://localhost/grades", state.Url);
        }

        [Fact]
        public void Authenticate_LoggedIn_ShowsContentAndLeavesUrl()
        {
            state.IsUserLoggedIn = true;
            // A preset Url shows that the logged-in path leaves it untouched.
            state.Url = "http://localhost/before";

            var cut = Render<Authenticate>(p => p.AddChildContent("<p>content</p>"));

            Assert.Equal("content", cut.Find("p").TextContent);
            Assert.Empty(cut.FindAll(".alert"));
            Assert.Equal("http://localhost/before", state.Url);
        }

        [Fact]
        public void BooleanInput_ShowsBoundValueAndWritesChanges()
        {
            var pupil = new Pupil { Active = true };
            var context = new EditContext(pupil);
            var cut = Render<BooleanInput>(p => p
                .AddCascadingValue(context)
                .Bind(x => x.Value, pupil.Active, x => pupil.Active = x, () => pupil.Active));

            Assert.True(cut.Find("input").HasAttribute("checked"));

            cut.Find("input").Change(false);

            Assert.False(pupil.Active);
            Assert.True(context.IsModified(() => pupil.Active));
        }

        [Fact]
        public void ProgBar_Visible_ShowsFillPercentageAndLabel()
        {
            var cut = Render<ProgBar>(p => p.Add(x => x.Visible, true).Add(x => x.Percentage, 40).Add(x => x.Label, "Uploading"));

            Assert.Equal("width: 40%", cut.Find(".fill").GetAttribute("style"));
            Assert.Equal("40%", cut.Find(".fill span").TextContent);
            Assert.Equal("Uploading", cut.Find(".text-secondary").TextContent);
        }

        [Fact]
        public void ProgBar_Hidden_RendersNothing()
        {
            // Visible is left at its default of false, so the expected markup is empty.
            var cut = Render<ProgBar>(p => p.Add(x => x.Percentage, 40).Add(x => x.Label, "Uploading"));

            Assert.Equal(string.Empty, cut.Markup.Trim());
        }

        /// <summary>
        /// Extensions match without regard to case, as with Docx and JPG. An unknown or missing
        /// extension falls back to fi-page.
        /// </summary>
        [Theory]
        [InlineData("notes.doc", "fi-page-doc")]
        [InlineData("Report.Docx", "fi-page-doc")]
        [InlineData("marks.pdf", "fi-page-pdf")]
        [InlineData("PHOTO.JPG", "fi-photo")]
        [InlineData("trip.mkv", "fi-video")]
        [InlineData("list.txt", "fi-page")]
        [InlineData("Makefile", "fi-page")]
        public void Thumb_ShowsIconForFileType(string fileName, string icon)
        {
            var cut = Render<Thumb>(p => p.Add(x => x.FileName, fileName));

            Assert.Equal(icon, cut.Find("div").ClassName);
        }

        /// <summary>
        /// InputValue is bound two-way to the pupil and the callback. Id is dropped from the form,
        /// and ClassRoomId becomes a select with 1A as 1 and 1B as 2.
        /// </summary>
        IRenderedComponent<Scaffolder<Pupil>> RenderScaffolder(Pupil pupil, Action<Pupil> changed)
        {
            var classRooms = new[]
            {
                new Scaffolder<Pupil>.Input { Name = "1A", Value = 1 },
                new Scaffolder<Pupil>.Input { Name = "1B", Value = 2 }
            };
            return Render<Scaffolder<Pupil>>(p => p
                .Bind(x => x.InputValue, pupil, changed)
                .Add(x => x.IgnoredProperties, new[] { "Id" })
                .Add(x => x.References, new[] { new Scaffolder<Pupil>.Reference { Id = "ClassRoomId", Values = classRooms } }));
        }

        [Fact]
        public void Scaffolder_BuildsOneFieldPerProperty()
        {
            var cut = RenderScaffolder(new Pupil(), _ => { });

            // Labels follow declaration order and split camel-case names into words, so
            // DateOfBirth becomes Date Of Birth.
            Assert.Equal(new[] { "Name", "Age", "Fee", "Date Of Birth", "Active", "Class Room Id" }, cut.FindAll("label").Select(x => x.TextContent));
            Assert.Equal(6, cut.FindAll(".form-floating").Count);
            Assert.Equal("text", cut.Find("#Name").GetAttribute("type"));
            Assert.Equal("number", cut.Find("#Age").GetAttribute("type"));
            // An int gets step 1, while the decimal Fee below gets step 0.01.
            Assert.Equal("1", cut.Find("#Age").GetAttribute("step"));
            Assert.Equal("number", cut.Find("#Fee").GetAttribute("type"));
            Assert.Equal("0.01", cut.Find("#Fee").GetAttribute("step"));
            Assert.Equal("date", cut.Find("#DateOfBirth").GetAttribute("type"));
            Assert.Equal("checkbox", cut.Find("#Active").GetAttribute("type"));
            // A placeholder built from the spaced, lower-cased name comes first, so index 2 is 1B,
            // whose value is 2.
            Assert.Equal(new[] { "Select class room id", "1A", "1B" }, cut.FindAll("select option").Select(x => x.TextContent));
            Assert.Equal("2", cut.FindAll("select option")[2].GetAttribute("value"));
            Assert.Empty(cut.FindAll("#Id"));
        }

        [Fact]
        public void Scaffolder_WritesEachChangeIntoTheRecord()
        {
            var pupil = new Pupil();
            Pupil raised = null;
            var cut = RenderScaffolder(pupil, x => raised = x);

            // Each Change fires one input's change event with the string a browser would send.
            cut.Find("#Name").Change("Ada");
            cut.Find("#Age").Change("11");
            cut.Find("#Fee").Change("12.5");
            // Date inputs send yyyy-MM-dd, which should parse to 2 March 2014.
            cut.Find("#DateOfBirth").Change("2014-03-02");
            cut.Find("#Active").Change(true);
            cut.Find("select").Change("2");

            // The callback receives the bound object itself, so the remaining asserts read pupil
            // directly.
            Assert.Same(pupil, raised);
            Assert.Equal("Ada", pupil.Name);
            Assert.Equal(11, pupil.Age);
            Assert.Equal(12.5m, pupil.Fee);
            Assert.Equal(new DateTime(2014, 3, 2), pupil.DateOfBirth);
            Assert.True(pupil.Active);
            Assert.Equal(2, pupil.ClassRoomId);
        }

        [Fact]
        public void Scaffolder_EmptyNumberOrDateLeavesTheRecord()
        {
            var pupil = new Pupil { Age = 11, DateOfBirth = new DateTime(2014, 3, 2) };
            var cut = RenderScaffolder(pupil, _ => { });

            // Empty strings for the number and date inputs must leave the old values, not reset
            // them to zero or default.
            cut.Find("#Age").Change("");
            cut.Find("#DateOfBirth").Change("");

            Assert.Equal(11, pupil.Age);
            Assert.Equal(new DateTime(2014, 3, 2), pupil.DateOfBirth);
        }
    }
}
