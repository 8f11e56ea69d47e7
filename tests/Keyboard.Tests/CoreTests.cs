/*
 * Exercises the core library through its public calls as xUnit facts: message routing to
 * providers, log files, event notification, JSON with abstract members, queue workers, pools, bind
 * lists, encryption, cache, object mapping, proxy interceptors, multi-language forms, bitmap
 * helpers and enum and array extensions. The nested types are the fixtures these facts feed in:
 * recording message providers, notification payloads, a shape hierarchy marked with class ids, an
 * AutoMapper profile, a proxied class with attribute-marked virtual methods, and a permission
 * interceptor. Several facts share process-wide state (MessageCenter, the static Shown queue, the
 * log files under Logs, the cache singleton, the notification center). Each fact therefore tags
 * its data with a fresh Guid and filters by it instead of expecting empty state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoMapper;
using Keyboard.Core;
using Keyboard.Core.AutoMapper;
using Keyboard.Core.Cache;
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.DynamicProxy;
using Keyboard.Core.Json;
using Keyboard.Core.Message;
using Keyboard.Core.MultiLanguage;
using Keyboard.Core.Notification;
using Keyboard.Core.Notification.Data;
using Newtonsoft.Json;
using Xunit;

[assembly: AssemblyAutoMapper("Keyboard.Tests")]
[assembly: AssemblyJsonSerialize("Keyboard.Tests")]

namespace Keyboard.Tests
{
    /// <summary>Keyboard.Core's jobs C1-C10 (../shared/JOBS.md) through its public calls.</summary>
    public class CoreTests
    {
        /// <summary>Records what it is shown, filtering by mode as the program's providers do.</summary>
        public abstract class RecordingProvider : IMessageProvider
        {
            /// <summary>
            /// Static, so both subclasses and every fact share one queue. Entries read
            /// "TypeName:Title" and are never removed, so a fact finds its own entries by the Guid
            /// it put in the title.
            /// </summary>
            public static readonly ConcurrentQueue<string> Shown = new ConcurrentQueue<string>();
            /// <summary>
            /// The single flag a subclass accepts; Show compares it with the message's flags.
            /// </summary>
            public abstract MessageMode Mode { get; }

            /// <summary>
            /// Records only when the title is non-empty and the message's flags include this
            /// provider's Mode. A MessageBox|ListView message reaches both subclasses, while a
            /// MessageBox-only one reaches MessageBoxLog alone.
            /// </summary>
            public void Show(MessageEventArgs message)
            {
                // For a null message, message?.Title is null and IsNullOrEmpty short-circuits the
                // &&, so message.Mode is never read.
                if (!string.IsNullOrEmpty(message?.Title) && message.Mode.HasFlag(Mode))
                    Shown.Enqueue(GetType().Name + ":" + message.Title);
            }

            public void Dispose() { }

            /// <summary>
            /// Polls for up to five seconds because providers may be called on another thread. It
            /// returns false on timeout, so the caller's Assert.True fails instead of hanging.
            /// </summary>
            public static bool WaitFor(string entry) => SpinWait.SpinUntil(() => Shown.Contains(entry), 5000);
        }

        public class ListViewLog : RecordingProvider { public override MessageMode Mode => MessageMode.ListView; }

        public class MessageBoxLog : RecordingProvider { public override MessageMode Mode => MessageMode.MessageBox; }

        /// <summary>
        /// N lets the notification fact tell which send reached which subscriber.
        /// </summary>
        public class Pinged : BaseNotificationData { public int N { get; set; } }

        /// <summary>
        /// A payload with no data, used only to see Publish reach a subscriber.
        /// </summary>
        public class Posted : BaseNotificationData { }

        /// <summary>
        /// Abstract, so a Shape member can be read back only through JsonAbstractClassConverter and
        /// a class id.
        /// </summary>
        public abstract class Shape { public string Name { get; set; } }

        /// <summary>
        /// The id is written into the JSON so that reading a Shape member can pick Circle; an id no
        /// type carries reads back as a null Shape.
        /// </summary>
        [JsonSerializeFlag("5b0c6f2e-3c1d-4e8a-9f41-7a2d1c0e9b11")]
        public class Circle : Shape { public double Radius { get; set; } }

        /// <summary>
        /// A struct element checks that lists of value types survive inside a converted abstract
        /// member.
        /// </summary>
        public struct Spot { public int X { get; set; } }

        /// <summary>
        /// Holds shapes in a list (including a null), in a dictionary of lists, and beside a struct
        /// list, to test conversion below the top level.
        /// </summary>
        [JsonSerializeFlag("0d4b7a3e-6f1c-4b2a-8e5d-2c9f3a1b7e64")]
        public class Sketch : Shape
        {
            public List<Shape> Parts { get; set; }
            public List<Spot> Spots { get; set; }
            public Dictionary<string, List<Shape>> Groups { get; set; }
        }

        /// <summary>
        /// ToDictionary is expected to turn these typed lists into enumerables of boxed items.
        /// </summary>
        public class Tally { public List<int> Counts { get; set; } public List<string> Tags { get; set; } }

        /// <summary>
        /// Nullable, so ToDataTable must write the null value as DBNull.
        /// </summary>
        public class Reading { public int? Value { get; set; } }

        public class Drawing
        {
            public string Title { get; set; }
            /// <summary>
            /// Without this converter attribute, the Shape property could not be deserialized,
            /// because its declared type is abstract.
            /// </summary>
            [JsonConverter(typeof(JsonAbstractClassConverter))]
            public Shape Shape { get; set; }
        }

        public class UserEntity { public string First { get; set; } public string Last { get; set; } public int Age { get; set; } }

        public class UserDto { public string FullName { get; set; } public int Age { get; set; } }

        public class UserCopy { public string First { get; set; } public int Age { get; set; } }

        /// <summary>
        /// The only profile in this assembly. ObjectMapper.Init is expected to find it through the
        /// assembly mark.
        /// </summary>
        public class UserProfile : Profile
        {
            /// <summary>
            /// FullName is built from "First Last"; Age maps by matching name.
            /// </summary>
            public UserProfile() => CreateMap<UserEntity, UserDto>().ForMember(d => d.FullName, o => o.MapFrom(s => s.First + " " + s.Last));
        }

        /// <summary>
        /// The methods are virtual so that a class proxy can intercept them; nothing else marks
        /// them for the interceptors but their attributes.
        /// </summary>
        public class Station
        {
            /// <summary>
            /// Counts how often a body ran, so a fact can prove that refused calls never reached
            /// the target.
            /// </summary>
            public int Calls;
            [Permission("admin")] public virtual OperationResult Delete() { Calls++; return new OperationResult(true, "deleted"); }
            [OperationLog("保存料号")] public virtual OperationResult Save(string id) { Calls++; return new OperationResult(true, "saved " + id); }
            /// <summary>
            /// Always throws from the body, to check that exceptions pass through both the
            /// permission and the log interceptors.
            /// </summary>
            [Permission("admin"), OperationLog("保存料号")] public virtual OperationResult Fail(string id) => throw new InvalidOperationException("failed " + id);
        }

        /// <summary>
        /// The facts switch this interceptor between outcomes by setting its fields directly.
        /// </summary>
        public class Gate : BasePermissionInterceptor
        {
            /// <summary>
            /// Allowed lets the permission check pass; Expired makes the login check report an
            /// expired login.
            /// </summary>
            public bool Allowed, Expired;
            /// <summary>
            /// Unique per instance and put into both refusal messages, so WaitFor matches this
            /// gate's message and no other in the shared queue.
            /// </summary>
            public readonly string Id = Guid.NewGuid().ToString("N");
            /// <summary>
            /// Passes only when Allowed is set and the attribute's codes include "admin", as on
            /// Delete and Fail.
            /// </summary>
            protected override OperationResult AuthorPermission(string[] codes, bool all) => new OperationResult(Allowed && codes.Contains("admin"), "无权限 " + Id);
            /// <summary>
            /// A successful result here means the login has expired. With Expired = true, the proxy
            /// is seen returning null without calling the target.
            /// </summary>
            protected override OperationResult IsLoginExpired() => new OperationResult(Expired, "登录过期 " + Id);
        }

        /// <summary>
        /// Red has a Description and Green has none, so the listing shows the description text for
        /// Red and the plain name for Green.
        /// </summary>
        public enum Lamp { [Description("红灯")] Red, Green }

        /// <summary>
        /// Joins the text of every *.log file under the base directory's Logs folder. db picks
        /// files ending ".db.log", and false picks all the others. It returns "" when the folder
        /// does not exist yet.
        /// </summary>
        static string ReadLog(bool db)
        {
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            if (!Directory.Exists(dir)) return "";
            return string.Concat(Directory.GetFiles(dir, "*.log").Where(f => f.EndsWith(".db.log") == db).Select(f =>
            {
                // ReadWrite|Delete sharing lets the file open while a logger still holds it for
                // writing.
                using (var s = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (var r = new StreamReader(s)) return r.ReadToEnd();
            }));
        }

        // C1
        [Fact]
        public void Messages_ReachOnlyTheProvidersTheirModeNames()
        {
            // The fact relies on this call for ListViewLog and MessageBoxLog to receive what
            // MessageCenter shows.
            Startup.InitMainUiThreadEnvironment(typeof(CoreTests).Assembly);
            var id = Guid.NewGuid().ToString("N");
            MessageCenter.Instance.Info("log " + id);                          // Global|Status: the log panel
            MessageCenter.Instance.Warn("box " + id, MessageMode.MessageBox);
            MessageCenter.Instance.Error("end " + id, MessageMode.MessageBox | MessageMode.ListView);
            // Waits only for both copies of the last message before reading the rest of the queue.
            Assert.True(RecordingProvider.WaitFor("ListViewLog:end " + id) && RecordingProvider.WaitFor("MessageBoxLog:end " + id));
            // Sorting the strings gives a fixed order whatever order the provider threads
            // delivered in.
            var shown = RecordingProvider.Shown.Where(s => s.Contains(id)).OrderBy(s => s);
            // Info reached only ListViewLog, Warn only MessageBoxLog, and Error both: four entries
            // with this Guid, and no others.
            Assert.Equal(new[] { "ListViewLog:end " + id, "ListViewLog:log " + id, "MessageBoxLog:box " + id, "MessageBoxLog:end " + id }, shown);
        }

        [Fact]
        public void Loggers_WriteTheAppAndDatabaseLogFiles()
        {
            var id = Guid.NewGuid().ToString("N");
            // The exception's own message ("boom") is expected in the app log along with the text.
            LoggerHelper.Error("app " + id, new InvalidOperationException("boom"));
            LoggerHelper.Debug("debug " + id);
            DbLogger.Info("db " + id);
            var app = ReadLog(false);
            Assert.Contains("app " + id, app);
            Assert.Contains("boom", app);
            // Debug text is expected to stay out of the app log, and the database logger's text
            // must go only to the .db.log files.
            Assert.DoesNotContain("debug " + id, app);
            Assert.DoesNotContain("db " + id, app);
            Assert.Contains("db " + id, ReadLog(true));
        }

        // C2
        [Fact]
        public void Notifications_ReachSubscribersUntilTheyUnsubscribe()
        {
            var got = new ConcurrentQueue<int>();
            // Returns a handle; UnSubscribe with that handle removes exactly this subscriber.
            var first = EventNotificationCenter.Subcribe<Pinged>(p => got.Enqueue(p.N));
            var second = EventNotificationCenter.Subcribe<Pinged>(p => got.Enqueue(-p.N));
            EventNotificationCenter.Send(new Pinged { N = 1 });
            EventNotificationCenter.UnSubscribe(first);
            EventNotificationCenter.Send(new Pinged { N = 2 });
            EventNotificationCenter.UnSubscribe(second);
            EventNotificationCenter.Send(new Pinged { N = 3 });
            // Trace: send 1 reaches both (1, -1), send 2 only the second (-2), send 3 none.
            // Sorted, that is -2, -1, 1.
            Assert.Equal(new[] { -2, -1, 1 }, got.OrderBy(n => n));

            var posted = new ManualResetEventSlim();
            var sub = EventNotificationCenter.Subcribe<Posted>(_ => posted.Set());
            // Waited on with a timeout because delivery through Publish may happen on another
            // thread.
            EventNotificationCenter.Publish(new Posted());
            Assert.True(posted.Wait(5000));
            EventNotificationCenter.UnSubscribe(sub);

            var left = new ConcurrentQueue<int>();
            // Copying i into n gives each lambda its own value instead of the shared loop
            // variable.
            for (var i = 0; i < 8; i++) { var n = i; EventNotificationCenter.Subcribe<Pinged>(p => left.Enqueue(n)); }
            // Each handle-less call removes one Pinged subscriber. The expected { 0 } shows
            // removal starts from the most recently added, leaving the first of the eight.
            for (var i = 0; i < 7; i++) EventNotificationCenter.UnSubscribe<Pinged>();
            EventNotificationCenter.Send(new Pinged());
            // Removes the last one, so later sends of Pinged reach no one from this fact.
            EventNotificationCenter.UnSubscribe<Pinged>();
            Assert.Equal(new[] { 0 }, left);
        }

        // C3
        [Fact]
        public void Json_RoundTripsAbstractMembersByClassId()
        {
            JsonConvertTypeManager.Init();
            var drawing = new Drawing { Title = "d", Shape = new Circle { Name = "c", Radius = 2.5 } };
            // Serialize is expected to write the converter's type field for the abstract member,
            // which the next assert checks by name.
            var json = drawing.Serialize();
            Assert.Contains(JsonAbstractClassConverter.DeserializeTypeFieldName, json);
            var back = json.Deserialize<Drawing>();
            Assert.Equal(2.5, Assert.IsType<Circle>(back.Shape).Radius);
            // A clone through JSON: the shape is a new instance with the same data.
            var clone = drawing.SerializingClone();
            Assert.NotSame(drawing.Shape, clone.Shape);
            Assert.Equal("c", clone.Shape.Name);
            // Without a target type, nested objects come back as string-keyed dictionaries.
            Assert.Equal("c", ((IDictionary<string, object>)json.DeserializeToDictionary()["Shape"])["Name"]);

            // An id no type carries reads back as a null Shape rather than an error.
            Assert.Null(("{\"Shape\":{\"$ClassId\":\"" + Guid.NewGuid() + "\"}}").Deserialize<Drawing>().Shape);
            // An object with no id at all must throw a JsonException (or a subtype).
            Assert.ThrowsAny<JsonException>(() => "{\"Shape\":{\"Name\":\"x\"}}".Deserialize<Drawing>());

            var sketch = new Sketch { Parts = new List<Shape> { null, new Circle { Radius = 1 } }, Spots = new List<Spot> { new Spot { X = 3 } },
                Groups = new Dictionary<string, List<Shape>> { ["g"] = new List<Shape> { new Circle { Radius = 4 } } } };
            // Passes the converter to JsonConvert directly, so conversion is tested without the
            // extension methods.
            var read = (Sketch)JsonConvert.DeserializeObject<Drawing>(new Drawing { Shape = sketch }.Serialize(), new JsonAbstractClassConverter()).Shape;
            Assert.Null(read.Parts[0]);
            // Expected: nested list circle radius 1, dictionary circle radius 4, struct X 3. The
            // int 3 widens to 3.0 in this double array.
            Assert.Equal(new[] { 1.0, 4.0, 3 }, new[] { ((Circle)read.Parts[1]).Radius, ((Circle)read.Groups["g"][0]).Radius, read.Spots[0].X });

            // Read without types, JSON integers come back as long (1L), arrays as enumerables and
            // objects as dictionaries.
            var items = ((IEnumerable<object>)"{\"A\":[1,[\"x\"],{\"B\":2}]}".DeserializeToDictionary()["A"]).ToArray();
            Assert.Equal(new object[] { 1L, "x", 2L }, new[] { items[0], ((IEnumerable<object>)items[1]).Single(), ((IDictionary<string, object>)items[2])["B"] });
            // From a typed object, list items keep their CLR types, so the counts stay int (1, 2)
            // and not long.
            var tally = new Tally { Counts = new List<int> { 1, 2 }, Tags = new List<string> { "a" } }.ToDictionary();
            Assert.Equal(new object[] { 1, 2, "a" }, ((IEnumerable<object>)tally["Counts"]).Concat((IEnumerable<object>)tally["Tags"]));
        }

        // C4
        [Fact]
        public void QueueWorkers_HandItemsAcrossThreadsInOrder()
        {
            using (var slim = new SemaphoreSlimQueueWorker<string>())
            using (var sem = new SemaphoreQueueWorker<string>())
            {
                // A null item is refused with false.
                Assert.False(slim.Add(null));
                // Both workers return false after the 50 ms timeout when empty.
                Assert.False(slim.Take(out _, 50));
                Assert.False(sem.Take(out _, 50));
                // The producer adds on another thread, so each Take below must wait across
                // threads.
                Task.Run(() => { foreach (var s in new[] { "a", "b" }) { slim.Add(s); sem.Add(s); } });
                Assert.True(slim.Take(out var s1, 5000) & slim.Take(out var s2, 5000) & sem.Take(out var s3, 5000) & sem.Take(out var s4, 5000));
                // Each worker hands out "a" then "b", in the order they were added.
                Assert.Equal("abab", s1 + s2 + s3 + s4);
                var cancelled = new CancellationTokenSource();
                cancelled.Cancel();
                // With a token already cancelled, Take returns false at once instead of waiting
                // five seconds.
                Assert.False(slim.Take(out _, cancelled.Token, 5000));
            }
        }

        [Fact]
        public void ObjectPool_ReusesReturnedObjectsAndMakesNewOnesWhenEmpty()
        {
            var made = 0;
            // Capacity 1, and the last argument false. Contrast the refilled pool below, which
            // fills itself when true.
            using (var pool = new ObjectPool<object>(() => { made++; return new object(); }, 1, false))
            {
                // Taking from an empty pool makes a new object through the factory; made becomes
                // 1.
                Assert.True(pool.TryTake(out var a));
                Assert.True(pool.TryAdd(a));
                // The pool already holds one object at capacity 1, so a second add is refused.
                Assert.False(pool.TryAdd(new object()));
                Assert.True(pool.TryTake(out var b));
                Assert.Same(a, b);
                // b is the returned a, so the factory ran only once.
                Assert.Equal(1, made);
            }
            // When the factory yields null, TryTake reports false.
            Assert.False(new ObjectPool<object>(() => null).TryTake(out _));
            using (var refilled = new ObjectPool<object>(() => new object(), 2, true))
                Assert.True(SpinWait.SpinUntil(() => refilled.Count == 2, 5000));
        }

        [Fact]
        public void ObjectBindList_ReportsChangesUnlessPaused()
        {
            var log = new List<string>();
            // Each handler logs its kind, index and values, so the expected list records every
            // event that fired.
            var list = new ObjectBindList<string>
            {
                InsertItemHandler = (i, v) => log.Add($"+{i}{v}"),
                SetItemHandler = (i, o, n) => log.Add($"~{i}{o}{n}"),
                DeleteItemHandler = (i, v) => log.Add($"-{i}{v}"),
                ClearItemHandler = items => log.Add("clear" + items.Count),
            };
            list.Add("a");
            list[0] = "b";
            // While paused, the Add of "c" at index 1 and its removal fire no handler.
            list.PauseFireCurdEvent();
            list.Add("c");
            list.RemoveAt(1);
            list.ResetFireCurdEvent();
            // Trace after reset: "d" goes in at index 1 (+1d), is removed (-1d), and Clear sees
            // one item "b" (clear1).
            list.Add("d");
            list.RemoveAt(1);
            list.Clear();
            Assert.Equal(new[] { "+0a", "~0ab", "+1d", "-1d", "clear1" }, log);
        }

        // C5
        [Fact]
        public void CryptTool_RoundTripsAndRefusesAWrongKey()
        {
            // The plaintext mixes non-ASCII and ASCII to check the text survives the round trip
            // intact.
            var secret = CryptTool.Encrypt("管理员 pwd-123", "key1-station");
            Assert.NotEqual("管理员 pwd-123", secret);
            Assert.Equal("管理员 pwd-123", CryptTool.Decrypt(secret, "key1-station"));
            // A different key must fail with a CryptographicException or a subtype, not return
            // wrong text.
            Assert.ThrowsAny<CryptographicException>(() => CryptTool.Decrypt(secret, "key2-station"));
        }

        // C6
        [Fact]
        public void Cache_KeepsValuesUntilTheyExpire()
        {
            // A shared singleton, so the key is a fresh Guid.
            var cache = HttpRuntimeCache.Instance;
            var key = Guid.NewGuid().ToString("N");
            cache.Add(key, "v", 1);
            Assert.True(cache.ContainsKey<string>(key));
            Assert.Equal("v", cache.Get<string>(key));
            var calls = 0;
            // Trace: the first call runs the factory (calls 1, value 6+1 = 7). The second finds
            // the cached 7 and leaves calls at 1.
            Assert.Equal(7, cache.GetOrCreate(key + "n", () => 6 + ++calls));
            Assert.Equal(7, cache.GetOrCreate(key + "n", () => 6 + ++calls));
            Assert.Equal(1, calls);
            cache.Remove<int>(key + "n");
            Assert.False(cache.ContainsKey<int>(key + "n"));
            // Polled because the entry leaves only once its lifetime ends.
            Assert.True(SpinWait.SpinUntil(() => !cache.ContainsKey<string>(key), 5000));
        }

        // C7
        [Fact]
        public void ObjectMapper_UsesProfilesOfMarkedAssemblies()
        {
            // Must run before Map so the profile from the marked assembly is in use.
            ObjectMapper.Init();
            var dto = ObjectMapper.Map<UserEntity, UserDto>(new UserEntity { First = "Li", Last = "Lei", Age = 30 });
            Assert.Equal("Li Lei 30", dto.FullName + " " + dto.Age);
            // No profile maps UserEntity to UserCopy; the matching names First and Age are copied
            // and Last has no target.
            var copy = ObjectMapper.Map<UserCopy>(new UserEntity { First = "Han", Age = 20 });
            Assert.Equal("Han 20", copy.First + " " + copy.Age);
        }

        // C8
        [Fact]
        public void Proxy_RefusesWithoutPermissionOrLogin()
        {
            // Needed for the refusal message to reach MessageBoxLog.
            Startup.InitMainUiThreadEnvironment(typeof(CoreTests).Assembly);
            var target = new Station();
            var gate = new Gate();
            // Calls go through gate before reaching target, so target.Calls shows which calls got
            // through.
            var proxy = ProxyContainer.Instance.CreateClassProxyWithTarget(target, gate);
            // Refused calls return null instead of a result, and show gate's message as a message
            // box.
            Assert.Null(proxy.Delete());
            Assert.True(RecordingProvider.WaitFor("MessageBoxLog:无权限 " + gate.Id));
            gate.Allowed = gate.Expired = true;
            // Permission now passes but the login is expired, so the call is still refused; Calls
            // staying 0 proves neither refusal reached Delete.
            Assert.Null(proxy.Delete());
            Assert.Equal(0, target.Calls);
            gate.Expired = false;
            Assert.Equal("deleted", proxy.Delete().Message);
            Assert.Equal(1, target.Calls);
            // With permission granted, the body's exception passes out through the proxy
            // unchanged.
            Assert.Throws<InvalidOperationException>(() => proxy.Fail("x"));
        }

        [Fact]
        public void Proxy_OperationLogRecordsResultsAndFailures()
        {
            var id = Guid.NewGuid().ToString("N");
            // No interceptor argument is given; the OperationLog attributes alone are expected to
            // produce the log lines checked below.
            var proxy = ProxyContainer.Instance.CreateClassProxy<Station>(null);
            Assert.True(proxy.Save(id).Success);
            Assert.Throws<InvalidOperationException>(() => proxy.Fail(id));
            var db = ReadLog(true);
            // A successful result's message is expected in the database log at INFO.
            Assert.Contains("INFO saved " + id, db);
            // A failure is expected there as ERROR, with the attribute's operation text and the
            // exception message.
            Assert.Contains("ERROR 保存料号 出错:failed " + id, db);
            Assert.Contains("failed " + id, ReadLog(false));
        }

        // C9
        [Fact]
        public void Language_FileTextsApplyToAForm()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".properties");
            // Trace: the comment line and the line without "=" are skipped. "btnOk = OK = go"
            // splits at the first "=" and trims, giving "OK = go". The empty value for lblNote
            // leaves its text as it was. Keys are FormName.ControlName, and the form itself uses
            // its own name twice.
            File.WriteAllLines(path, new[] { "// 注释", "FrmDemo.FrmDemo=Demo", "FrmDemo.btnOk = OK = go", "FrmDemo.miFile=File",
                "FrmDemo.miOpen=Open", "FrmDemo.lblNote=", "no key here" });
            var resource = new LanguageResource { Assembly = "Keyboard.Tests", Code = "en-US" };
            resource.LoadFromFile(path);
            // Deleted before use, so LoadFromFile must already hold the texts in memory.
            File.Delete(path);
            var manager = MultiLanguageManager.GetInstance(typeof(CoreTests).Assembly);
            Assert.True(manager.SaveLanguageResource(resource));
            // A resource for another assembly is refused by this assembly's manager.
            Assert.False(manager.SaveLanguageResource(new LanguageResource { Assembly = "Other", Code = "en-US" }));
            using (var form = new Form { Name = "FrmDemo", Text = "演示" })
            {
                var ok = new Button { Name = "btnOk", Text = "确定" };
                var note = new Label { Name = "lblNote", Text = "备注" };
                var panel = new Panel();
                // Controls sit inside a panel and menu items inside a drop-down, so applying texts
                // must walk nested controls and menu items; the nameless separator sits among
                // them.
                panel.Controls.AddRange(new Control[] { ok, note });
                var open = new ToolStripMenuItem("打开") { Name = "miOpen" };
                var file = new ToolStripMenuItem("文件", null, open) { Name = "miFile" };
                var menu = new MenuStrip();
                menu.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), file });
                form.Controls.AddRange(new Control[] { panel, menu });
                // No resource was saved for fr-FR, so loading it reports false and changes
                // nothing.
                Assert.False(manager.LoadFormResource(form, "fr-FR"));
                Assert.True(manager.LoadFormResource(form, "en-US"));
                Assert.Equal(new[] { "Demo", "OK = go", "备注", "File", "Open" }, new[] { form.Text, ok.Text, note.Text, file.Text, open.Text });
            }
            // Switching to a language with no saved resource reports false.
            Assert.False(manager.ChangeLanguageResource("fr-FR"));
        }

        // C10
        [Fact]
        public void ImageUtility_ClonesAndLoadsBitmapPixels()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (var source = new Bitmap(5, 3, PixelFormat.Format24bppRgb))
            {
                source.SetPixel(4, 2, Color.FromArgb(10, 20, 30));
                source.SetPixel(0, 0, Color.Red);
                // The clone must be independent: painting the source blue afterwards leaves the
                // clone red, and the 24-bit format is kept.
                using (var clone = source.CloneBitmap())
                {
                    source.SetPixel(0, 0, Color.Blue);
                    Assert.Equal(PixelFormat.Format24bppRgb, clone.PixelFormat);
                    Assert.Equal(new[] { Color.Red.ToArgb(), Color.FromArgb(10, 20, 30).ToArgb() }, new[] { clone.GetPixel(0, 0).ToArgb(), clone.GetPixel(4, 2).ToArgb() });
                }
                source.Save(path, ImageFormat.Png);
                using (var grey = source.CloneAsGray8Bitmap())
                using (var sub = ImageUtility.GetSubBitmapFromColor2Gray(source, new Rectangle(0, 0, 5, 3)))
                    Assert.Equal(new[] { Color.Blue.ToArgb(), Color.FromArgb(10, 20, 30).ToArgb() }, new[] { grey.GetPixel(0, 0).ToArgb(), sub.GetPixel(4, 2).ToArgb() });
            }
            // Read back from the PNG saved while (0, 0) was blue.
            using (var loaded = ImageUtility.LoadBitmap(path))
                Assert.Equal(Color.Blue.ToArgb(), loaded.GetPixel(0, 0).ToArgb());
            using (var argb = new Bitmap(2, 2, PixelFormat.Format32bppArgb))
            {
                // Only (1, 1) is painted; a new 32-bit ARGB bitmap starts fully transparent, so
                // (0, 0) reads as ARGB 0 after loading.
                argb.SetPixel(1, 1, Color.FromArgb(10, 20, 30));
                argb.Save(path, ImageFormat.Png);
            }
            using (var loaded = ImageUtility.LoadBitmapFromFile(path))
                Assert.Equal(new[] { 0, Color.FromArgb(10, 20, 30).ToArgb() }, new[] { loaded.GetPixel(0, 0).ToArgb(), loaded.GetPixel(1, 1).ToArgb() });
            File.Delete(path);
            // A new 8-bit indexed bitmap; its clone is expected to carry a grey palette in which
            // entry 200 is (200, 200, 200).
            using (var gray = new Bitmap(4, 4, PixelFormat.Format8bppIndexed))
            using (var clone = gray.CloneBitmap())
                Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), clone.Palette.Entries[200].ToArgb());
        }

        [Fact]
        public void SystemHelpers_ListEnumsAndFindTheNextFreeNumber()
        {
            // Pairs of enum value and display text: the Description where one exists, else the
            // name.
            var lamps = typeof(Lamp).ToEnumArrayList();
            Assert.Equal("红灯,Green", string.Join(",", lamps.Select(p => p.Value)));
            Assert.Equal<Enum>(Lamp.Green, lamps[1].Key);
            // A type that is not an enum gives null, not an empty list.
            Assert.Null(typeof(string).ToEnumArrayList());
            // The smallest number from 1 up that the array lacks: {4,1,2} gives 3, {3,1,2} gives
            // 4, and an empty array gives 1.
            Assert.Equal(3, new[] { 4, 1, 2 }.NextSequenceInArray(1));
            Assert.Equal(4, new[] { 3, 1, 2 }.NextSequenceInArray(1));
            Assert.Equal(1, new int[0].NextSequenceInArray(1));
            // One column per property; the null Value becomes DBNull and 3 stays 3.
            var table = new List<Reading> { new Reading(), new Reading { Value = 3 } }.ToDataTable();
            Assert.Equal(new object[] { DBNull.Value, 3 }, new[] { table.Rows[0]["Value"], table.Rows[1]["Value"] });
        }
    }
}
