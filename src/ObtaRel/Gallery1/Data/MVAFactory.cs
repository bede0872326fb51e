/*
 * Builds a fixed in-memory photo catalogue once, when the MVAFactory type is first touched, and
 * keeps it in the static MVAData list for the rest of the app to read. The static constructor
 * fills an ObservableCollection with 63 MVA entries, and the nested MVA class is the shape of each
 * entry. Nothing else here writes to the list, so its contents change only if a caller edits the
 * collection or assigns a new one.
 */
using System.Collections.Generic;
using Gallery1.Models;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections;

namespace Gallery1.Data
{
        /// <summary>
        /// Holds only static members, so callers go through MVAFactory.MVAData directly and never
        /// need an instance.
        /// </summary>
        public class MVAFactory
        {
        
        /// <summary>
        /// Typed as IList but backed by an ObservableCollection, so a Xamarin.Forms view bound to
        /// it sees items added or removed through this property. Replacing the whole list via the
        /// setter raises no notification, so views bound to the old instance keep showing it.
        /// </summary>
        public static IList<MVA> MVAData { get; set; }


        /// <summary>
        /// A static constructor runs once, before the first access to any static member of
        /// MVAFactory, so the catalogue is built lazily and only once per process run.
        /// </summary>
        static MVAFactory()
            {
                // The entries come in nine runs of seven. Within each run fotoID goes from 1 to 7
                // and fotoAdi repeats as Foto 1 to Foto 7, so neither value is unique across the
                // list; for example, fotoID 1 matches the entries with f1.jpg, f8.jpg, f14.jpg,
                // f21.jpg and five more. fotoLink climbs from f1.jpg to f62.jpg, with f14.jpg
                // appearing in two entries, so the link is not a unique key either. Every entry
                // has fotoTur set to Kapak, so filtering on that value returns all 63.
                MVAData = new ObservableCollection<MVA>
                {
                    new MVA() { fotoID=1, fotoLink="f1.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 1"},
                     new MVA() { fotoID=2, fotoLink="f2.jpg"  , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f3.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f4.jpg"  , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f5.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f6.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f7.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f8.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f9.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f10.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f11.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f12.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f13.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f14.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f14.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f15.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f16.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f17.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f18.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f19.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f20.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f21.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f22.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f23.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f24.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f25.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f26.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f27.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f28.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f29.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f30.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f31.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f32.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f33.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f34.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f35.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f36.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f37.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f38.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f39.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f40.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f41.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f42.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f43.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f44.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f45.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f46.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f47.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f48.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f49.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f50.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f51.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f52.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f53.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f54.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f55.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },
                           new MVA() { fotoID=1, fotoLink="f56.jpg", fotoTur = "Kapak", fotoAdi = "Foto 1" },
                     new MVA() { fotoID=2, fotoLink="f57.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 2"},
                      new MVA() { fotoID=3, fotoLink="f58.jpg", fotoTur = "Kapak", fotoAdi = "Foto 3" },
                      new MVA() { fotoID=4, fotoLink="f59.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 4"},
                      new MVA() { fotoID=5, fotoLink="f60.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 5" },
                      new MVA() { fotoID=6, fotoLink="f61.jpg" , fotoTur = "Kapak", fotoAdi = "Foto 6" },
                      new MVA() { fotoID=7, fotoLink="f62.jpg", fotoTur = "Kapak", fotoAdi = "Foto 7" },

                };
            }

            /// <summary>
            /// A plain data holder with no change notification, so editing a property on an entry
            /// already shown in a bound view does not refresh that view.
            /// </summary>
            public class MVA
            {
                /// <summary>
                /// Not unique across MVAData; values repeat in cycles of 1 to 7.
                /// </summary>
                public int fotoID { get; set; }
                /// <summary>
                /// A bare file name such as f1.jpg, with no folder or scheme part.
                /// </summary>
                public string fotoLink { get; set; }
                /// <summary>
                /// Every seeded entry uses Kapak here.
                /// </summary>
                public string fotoTur { get; set; }
                /// <summary>
                /// A display label; in the seed data it mirrors fotoID, as in Foto 3 for fotoID 3.
                /// </summary>
                public string fotoAdi { get; set; }
            }
        }
    }
