/*
 * Sends the player's game data to a remote web service and reads lists back from it, with each
 * request run as a Unity coroutine on one scene-wide instance. Public start* methods launch
 * private coroutines. Each coroutine reads values through the GameControl found in Awake, builds a
 * query-string URL, appends an MD5 of an id joined with secretKey, and waits for the response.
 * Every Post and Update coroutine quits the application on a request error, and all of them except
 * PostInit call control.Save on success. GetScores and CheckMail split the response text into
 * public arrays before notifying Scroll or RegistrationScreen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//to use md5
using System;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

public class BDControl : MonoBehaviour {

    /// <summary>
    /// Set by the first BDControl to run Awake; later copies destroy themselves, so Instance keeps
    /// returning that first component.
    /// </summary>
    private static BDControl instance;

    public static BDControl Instance {
        get { return instance; }
    }

    /// <summary>
    /// Static because the instance field initializers below concatenate it, and C# does not let an
    /// instance field initializer read another instance field.
    /// </summary>
    static string url = "gamehost.example/gamifiedBcn/";

    /// <summary>
    /// Appended to an id before hashing, so the server receives a hash of the id together with this
    /// key.
    /// </summary>
    string secretKey = "YOUR_SECRET_KEY";
    string addPlayerURL = url + "addplayer.php?";
    string addScoreURL = url + "addscore.php?";
    string highscoreURL = url + "display.php";
    string addMemberURL = url + "addmember.php?";   
    string addCombinationURL = url + "addcombination.php?";  
    string addActionURL = url + "addaction.php?";
    string addBehaviorURL = url + "addbehavior.php?";
    string addAnswerURL = url + "addanswer.php?";
    string addApplianceURL = url + "addappliance.php?";
    string updateApplianceURL = url + "updateappliance.php?";
    string addMissionURL = url + "addmission.php?";
    string updateMissionURL = url + "updatemission.php?";
    string addUsageURL = url + "addusage.php?";
    string checkMailURL = url + "checkmail.php?";

    /// <summary>
    /// Replaced with the split response on each successful GetScores; a failed request leaves the
    /// previous array, or null if none has succeeded yet.
    /// </summary>
    public string[] onlineHighscore;
    /// <summary>
    /// Filled by CheckMail with the ';'-separated entries from the checkmail endpoint before
    /// RegistrationScreen.Instance.Ok runs.
    /// </summary>
    public string[] onlineMail;

    /// <summary>
    /// Looked up once in Awake; every coroutine reads player, family member and mission data
    /// through it and calls Save on it.
    /// </summary>
    private GameControl control;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
        {
            // A duplicate removes its whole GameObject and returns early, so it never looks up the
            // tagged game object.
            Destroy(gameObject);
            return;
        }

        // Needs an active object tagged "game" that carries a GameControl; if none exists,
        // FindGameObjectWithTag returns null and GetComponent throws.
        control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
    }

    /// <summary>
    /// Produces the lowercase hex MD5 of the UTF-8 bytes of the input, which each request sends as
    /// its hash parameter.
    /// </summary>
    public string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hashed bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Convert.ToString with base 16 drops leading zeros, so the byte 0x0A becomes "a" and
            // PadLeft turns it into "0a", which keeps every byte at two characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        // MD5 always yields 16 bytes, so the string is already 32 characters and this padding has
        // no effect.
        return hashString.PadLeft(32, '0');
    }

    /// <summary>
    /// These wrappers let other scripts start the requests, because an iterator method does nothing
    /// unless it is passed to StartCoroutine on a MonoBehaviour.
    /// </summary>
    public void startPostInit()
    {
        StartCoroutine(PostInit());
    }

    public void startGetScores()
    {
        StartCoroutine(GetScores());
    }

    public void startPostScores()
    {
        StartCoroutine(PostScores());
    }

    public void startPostMember(int id)
    {
        StartCoroutine(PostMember(id));
    }

    public void startPostCombination(string app, string emo, int idM)
    {
        StartCoroutine(PostCombination(app, emo, idM));
    }

    public void startPostAction(string sent, bool corr, int idM)
    {
        StartCoroutine(PostAction(sent, corr, idM));
    }

    public void startPostBehavior(int idM)
    {
        StartCoroutine(PostBehavior(idM));
    }

    public void startPostAnswer(string quest, string ans, int idM)
    {
        StartCoroutine(PostAnswer(quest, ans, idM));
    }

    public void startPostAppliance(string id, string name, string room)
    {
        StartCoroutine(PostAppliance(id, name, room));
    }

    public void startUpdateAppliance(Appliance app)
    {
        StartCoroutine(UpdateAppliance(app));
    }

    public void startPostMission(int idx)
    {
        StartCoroutine(PostMission(idx));
    }

    public void startUpdateMission(int idx)
    {
        StartCoroutine(UpdateMission(idx));
    }

    public void startPostUsage()
    {
        StartCoroutine(PostUsage());
    }

    public void startCheckMail()
    {
        StartCoroutine(CheckMail());
    }

    public void startCheckConnection()
    {
        StartCoroutine(CheckConnection());
    }

    IEnumerator PostInit()
    {

        string id_player = control.getGame().getPlayer().getId();
        string mail = control.getGame().getPlayer().getMail();
        string name = control.getGame().getPlayer().getUsername();
        // Points are scaled by 10000 and rounded to an int, so 0.75 points is sent as 7500;
        // Math.Round rounds exact midpoints to even, so 2.5 becomes 2.
        int score = (int)Math.Round(control.getGame().getPlayer().getPoints() * 10000);
        string avatar = control.getGame().getPlayer().getAvatar();
        // Dates are sent as day/month/year with 24-hour time under the invariant culture, so the
        // format does not change with the device locale; EscapeURL then encodes the slashes, space
        // and colons.
        string start = control.getGame().getStartDate().ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        string end = control.getGame().getFinishedDate().ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        // Only the player id enters the hash; the other parameters travel unhashed.
        string hash = Md5Sum(id_player + secretKey);

        string post_url = addPlayerURL + "id_player=" + id_player + "&mail=" + WWW.EscapeURL(mail) + "&name=" + WWW.EscapeURL(name) + "&score=" + score
            + "&avatar=" + WWW.EscapeURL(avatar) + "&start=" + WWW.EscapeURL(start) + "&end=" + WWW.EscapeURL(end) + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        // Yielding the WWW object suspends the coroutine until the request finishes; a WWW built
        // from just a URL sends a GET, so all the data rides in the query string.
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            // Any request error ends the application here, as it does in every other Post and
            // Update coroutine.
            Application.Quit();
        }
        else
        {
            //Insert Family Members
            BDControl.Instance.startPostMember(0);
            // The four member posts start together and run at the same time, so they may finish in
            // any order; each one calls control.Save when it succeeds.
            BDControl.Instance.startPostMember(1);
            BDControl.Instance.startPostMember(2);
            BDControl.Instance.startPostMember(3);

            //Insert Missions
            BDControl.Instance.startPostMission(1);
            // Missions are posted for indices 1 to 4, while family members above use 0 to 3.
            BDControl.Instance.startPostMission(2);
            BDControl.Instance.startPostMission(3);
            BDControl.Instance.startPostMission(4);
        }
    }

    IEnumerator PostScores()
    {

        string id_player = control.getGame().getPlayer().getId();
        string name = control.getGame().getPlayer().getUsername();
        int score = (int)Math.Round(control.getGame().getPlayer().getPoints() * 10000);
        string avatar = control.getGame().getPlayer().getAvatar();
        string end = control.getGame().getFinishedDate().ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        string hash = Md5Sum(id_player + secretKey);

        string post_url = addScoreURL + "id_player=" + id_player + "&name=" + WWW.EscapeURL(name) + "&score=" + score
            + "&end=" + WWW.EscapeURL(end) + "&avatar=" + WWW.EscapeURL(avatar) + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            // The local save runs only after the server has accepted the score.
            control.Save();
        }

    }

    IEnumerator GetScores()
    {
        // Create a download object
        WWW hs_get = new WWW("http://" + highscoreURL);
        yield return hs_get;

        if (hs_get.error != null)
        {
        }
        else
        {
            // Split the result into single highscores
            string s = hs_get.text;
            // Splitting on ';' keeps a trailing empty entry, so "a;b;" yields ["a", "b", ""].
            onlineHighscore = s.Split(";"[0]);

            // Called only after onlineHighscore has been replaced, so the scroll entries are built
            // from the fresh response.
            Scroll.Instance.getScrollEntries();
         }
    }

    IEnumerator PostMember(int id)
    {

        string id_player = control.getGame().getPlayer().getId();
        string name = control.getGame().getFamilyMember(id).getName();
        string relation = control.getGame().getFamilyMember(id).getRelation();
        // The member id is the player id followed by the member index as text, so player "57" and
        // index 2 give "572"; the server receives that string and its hash.
        string id_member = id_player + (id + "");
        string hash = Md5Sum(id_member + secretKey);

        string post_url = addMemberURL + "id_member=" + id_member + "&name=" + WWW.EscapeURL(name) + "&relation=" + relation +
            "&player=" + id_player + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator PostCombination(string appliance, string emotion, int id_member)
    {

        string id_player = control.getGame().getPlayer().getId();
        // Builds the same player-plus-index id as PostMember, so a combination is tied to the
        // member row posted for that index.
        string id_m = id_player + (id_member + "");
        string hash = Md5Sum(id_m + secretKey);

        string post_url = addCombinationURL + "appliance=" + WWW.EscapeURL(appliance) + "&emotion=" + emotion
            + "&id_member=" + id_m + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator PostAction(string sentence, bool correct, int id_member)
    {

        string id_player = control.getGame().getPlayer().getId();
        string id_m = id_player + (id_member + "");
        string hash = Md5Sum(id_m + secretKey);

        // A bool concatenated into a string becomes "True" or "False", which is the value the
        // server receives for correct.
        string post_url = addActionURL + "sentence=" + WWW.EscapeURL(sentence) + "&correct=" + correct
            + "&id_member=" + id_m + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator PostBehavior(int id_member)
    {

        string id_player = control.getGame().getPlayer().getId();
        // The green, realGreen and whyGreen values are read from the family member at the given
        // index at the moment the coroutine starts, not when it is queued by a caller.
        string green = control.getGame().getFamilyMember(id_member).getGreen();
        string realGreen = control.getGame().getFamilyMember(id_member).getRealGreen();
        string whyGreen = control.getGame().getFamilyMember(id_member).getWhyGreen();
        string id_m = id_player + (id_member + "");
        string hash = Md5Sum(id_m + secretKey);

        string post_url = addBehaviorURL + "green=" + green + "&realGreen=" + realGreen + "&whyGreen=" + WWW.EscapeURL(whyGreen)
            + "&id_member=" + id_m + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator PostAnswer(string question, string answer, int id_member)
    {

        string id_player = control.getGame().getPlayer().getId();
        string id_m = id_player + (id_member + "");
        string hash = Md5Sum(id_m + secretKey);

        string post_url = addAnswerURL + "question=" + WWW.EscapeURL(question) + "&answer=" + WWW.EscapeURL(answer) + "&id_member=" + id_m + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator PostAppliance(string id, string nameA, string room)
    {

        string id_player = control.getGame().getPlayer().getId();
        // The appliance id is the player id followed directly by the appliance id string, which is
        // also how UpdateAppliance builds it, so both requests refer to the same record.
        string id_app = id_player + id;
        string hash = Md5Sum(id_app + secretKey);

        string post_url = addApplianceURL + "id_app=" + id_app + "&name=" + WWW.EscapeURL(nameA) + "&room=" + WWW.EscapeURL(room) +
            "&player=" + id_player + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator UpdateAppliance(Appliance app)
    {

        string id_player = control.getGame().getPlayer().getId();
        // Usage slots 1 and 2 are sent as u_labor and u_weekend respectively.
        int u_labor = app.getUsage(1);
        int u_weekend = app.getUsage(2);
        string id_app = id_player + app.getId();
        string hash = Md5Sum(id_app + secretKey);

        string post_url = updateApplianceURL + "id_app=" + id_app + "&u_labor=" + u_labor + "&u_weekend=" + u_weekend
            + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator PostMission(int id)
    {

        string id_player = control.getGame().getPlayer().getId();
        string name = control.getGame().getMission(id).getName();
        // Each flag is turned into the text "True" or "False" by concatenating it with an empty
        // string.
        string unlocked = control.getGame().getMission(id).isUnlocked() + "";
        string onTime = control.getGame().getMission(id).isOnTime() + "";
        string completed = control.getGame().getMission(id).isCompleted() + "";
        string badge = control.getGame().getMission(id).hasBadge() + "";
        string start = control.getGame().getMission(id).getStartDate().ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        string end = control.getGame().getMission(id).getFinishedDate().ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        // The mission id is the player id followed by the mission index, so player "57" and
        // mission 3 give "573"; UpdateMission builds the same key.
        string id_mission = id_player + id;
        string hash = Md5Sum(id_mission + secretKey);

        string post_url = addMissionURL + "id_mission=" + id_mission + "&name=" + WWW.EscapeURL(name) + "&unlocked=" + unlocked
            + "&on_time=" + onTime + "&completed=" + completed + "&badge=" + badge + "&start=" + WWW.EscapeURL(start) + "&end=" + WWW.EscapeURL(end) 
            + "&id_player=" + id_player + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator UpdateMission(int id)
    {

        string id_player = control.getGame().getPlayer().getId();
        string unlocked = control.getGame().getMission(id).isUnlocked() + "";
        string onTime = control.getGame().getMission(id).isOnTime() + "";
        string completed = control.getGame().getMission(id).isCompleted() + "";
        string badge = control.getGame().getMission(id).hasBadge() + "";
        string start = control.getGame().getMission(id).getStartDate().ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        string end = control.getGame().getMission(id).getFinishedDate().ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        string id_mission = id_player + id;
        string hash = Md5Sum(id_mission + secretKey);

        // Sends the same fields as PostMission except the name and player id, keyed by the
        // id_mission that PostMission created.
        string post_url = updateMissionURL + "id_mission=" + id_mission + "&unlocked=" + unlocked
            + "&on_time=" + onTime + "&completed=" + completed + "&badge=" + badge + "&start=" + WWW.EscapeURL(start) + "&end=" + WWW.EscapeURL(end)
            + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    IEnumerator PostUsage()
    {

        string id_player = control.getGame().getPlayer().getId();
        // diffUsage and whyUsage are taken from the player and sent with the player id; the hash
        // again covers only the player id.
        string diffUsage = control.getGame().getPlayer().getDiffUsage();
        string whyUsage = control.getGame().getPlayer().getWhyUsage();
        string hash = Md5Sum(id_player + secretKey);

        string post_url = addUsageURL + "diffUsage=" + diffUsage + "&whyUsage=" + WWW.EscapeURL(whyUsage) + "&id_player=" + id_player + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW("http://" + post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            Application.Quit();
        }
        else
        {
            control.Save();
        }
    }

    /// <summary>
    /// Calls the same endpoint as CheckMail but ignores the body, using only success or failure to
    /// choose between MainScreen's error display and its login.
    /// </summary>
    IEnumerator CheckConnection()
    {
        // Create a download object
        WWW hs_get = new WWW("http://" + checkMailURL);
        yield return hs_get;

        if (hs_get.error != null)
        {
             // Unlike the Post coroutines, a failure here shows an error on MainScreen instead of
             // quitting the application.
             MainScreen.Instance.showError();
        }
        else
        {
             MainScreen.Instance.login();
        }
        
    }

        IEnumerator CheckMail()
    {
        // Create a download object
        WWW hs_get = new WWW("http://" + checkMailURL);
        yield return hs_get;

        if (hs_get.error != null)
        {
            MainScreen.Instance.showError();
        }
        else
        {
            // Split the result into single emails
            string s = hs_get.text;
            // Stores every ';'-separated entry of the response, including a trailing empty one,
            // before RegistrationScreen.Instance.Ok is called.
            onlineMail = s.Split(";"[0]);

            RegistrationScreen.Instance.Ok();
        }
       
    }

}
