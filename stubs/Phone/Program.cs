// Stand-in phone's executable: launches the Android head's launcher activity on the phone
// (stubs/Android) and reads commands from standard input, one a line, printing the screen after each.
using System;
using System.Linq;

using var phone = new Android.Phone { Offline = args.Contains("--offline") };
Console.WriteLine(phone.Launch(typeof(Gallery1.Droid.SplashActivity).Assembly));
for (string line; !phone.Crashed && (line = Console.ReadLine()) != null && line.Trim() != "quit";)
    Console.WriteLine(phone.Run(line));
return phone.Crashed ? 1 : 0;
