/*
 * Seeds a static in-memory list of five Gorev tasks the first time the type is used, and shares it
 * through GorevData.
 */
using System;
using System.Collections.Generic;
using Gallery1.Models;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections;

namespace Gallery1.Data
{
    public class GorevFactory
    {
        /// <summary>
        /// Backed by an ObservableCollection, so bound views see items added or removed through it;
        /// assigning a new list raises no notification.
        /// </summary>
        public static IList<Gorev> GorevData { get; set; }


        static GorevFactory()
        {
            // gorevID runs 1 to 5, musteriID is left at 0, and tamamlanmaTarihi is the clock time
            // at which the static constructor ran.
            GorevData = new ObservableCollection<Gorev>
            {
                new Gorev() { gorevTuru = "Kapak", secilecekFotoSayisi = 2, gorevID = 1, tamamlandiMi = false, tamamlanmaTarihi = DateTime.Now },
                new Gorev() { gorevTuru = "Album", secilecekFotoSayisi = 10, gorevID = 2, tamamlandiMi = false, tamamlanmaTarihi = DateTime.Now },
                new Gorev() { gorevTuru = "Canvas1", secilecekFotoSayisi = 1, gorevID = 3, tamamlandiMi = false, tamamlanmaTarihi = DateTime.Now },
                new Gorev() { gorevTuru = "Canvas2", secilecekFotoSayisi = 1, gorevID = 4, tamamlandiMi = false, tamamlanmaTarihi = DateTime.Now },
                new Gorev() { gorevTuru = "Canvas3", secilecekFotoSayisi = 1, gorevID = 5, tamamlandiMi = false, tamamlanmaTarihi = DateTime.Now }
            };
        }

        /// <summary>
        /// A plain data holder nested in GorevFactory, so outside code names it GorevFactory.Gorev.
        /// </summary>
        public class Gorev
        {
            public int musteriID { get; set; }
            public string gorevTuru { get; set; }
            public int secilecekFotoSayisi { get; set; }
            public int gorevID { get; set; }
            public bool tamamlandiMi { get; set; }
            public DateTime tamamlanmaTarihi { get; set; }
        }
    }
}
