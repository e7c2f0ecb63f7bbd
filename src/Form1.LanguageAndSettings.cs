/*
 * Switches the form's text between English and French, validates and saves a profile's glucose
 * range and time-segment settings, and draws glucose charts from SQLite readings. Language
 * switching has two paths. The radio buttons only flip isLanguageEN and call applyLanguage. The
 * mBC_ handlers also store a language code for the current ProfileIndex, then call setLanguageEN
 * or setLanguageHL and update the calendar. Both setters rewrite the message strings that the
 * handlers below pass to MessageBox.Show, so those messages follow whichever setter ran last.
 * Database calls go through myDB_temp and share one parameter dictionary, sqliteIndfo, which each
 * query clears and refills first; combo item positions set by the setters are read by the chart
 * and settings code, so their order links the two.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing.Printing;

using System.Data.SqlClient;
using System.Data.SQLite;
using Calendar.NET;
using Microsoft.Win32;
using System.Timers;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.Mail;
using Diabetes_Management_APP.myClassFun;
using System.Data;



namespace Diabetes_Management_APP
{
    public partial class Form1 : Form
    {


        #region 字顯示的語言  下載EN/NL
        //中 en/nl
        private void setLanguageHL(bool isLanguageEN)
        {
            // Puts the form's captions, combo lists, tooltips and message strings into French.
            // noDataString is the text button5_Click shows when its query returns no rows.
            noDataString = "pas de données";

            // calendar1 and MY_PrintDGV keep their own language flag, which is set to false here
            // whatever value the parameter has.
            calendar1._isLanguageEN = false;
            MY_PrintDGV.isLanguageEN = false;

            // The parameter is copied to the six buttons here, but further down they are set to
            // false again before they are repainted.
            myDownloadButton.isLanguage_EN = isLanguageEN;
            myCalendarButton.isLanguage_EN = isLanguageEN;
            myChartButton.isLanguage_EN = isLanguageEN;
            myProfileButton.isLanguage_EN = isLanguageEN;

            myPrintButton.isLanguage_EN = isLanguageEN;
            myIDButton.isLanguage_EN = isLanguageEN;

            button2.Text = "Sauvegarder";
            button3.Text = "Supprimer";
            button4.Text = "Modifier";

            chart1.Text = "Graphique1"; //chart1          
            // #VALX and #VALY are Chart control keywords, replaced in the tooltip by each point's
            // X and Y value.
            chart1.Series[0].ToolTip = "Date :#VALX ,Valeur:#VALY"; //Chart1ToolTip setChart


            rb_BG1.Text =   "mg/dL";
            rb_BG2.Text = "mmol/L";

            rb_Gender1.Text = "homme";
            rb_Gender2.Text = "femme";

            rb_Height1.Text ="pouce";
            rb_Height2.Text = "centimètre";

            rb_Smoker1.Text = "non";
            rb_Smoker2.Text = "oui";

            rb_Weight1.Text = "livre";
            rb_Weight2.Text = "kilogramme";

            textBox1.Text = "Anniversaire";
            textBox10.Text = "Genre";
            textBox11.Text = "Fumeur";
            textBox12.Text = "Tests de glycémie par jour";
            textBox13.Text = "À quelle fréquence dois-je faire de l'exercice";
            textBox14.Text = "Type de diabète";
            textBox15.Text = "Unité de glucose sanguin";
            textBox2.Text = "Email";
            textBox3.Text = "Numéro de téléphone";
            textBox4.Text = "Téléphone fixe";
            textBox5.Text = "Nom de famille(*)";
            textBox6.Text = "Prénom(*)";
            textBox7.Text = "Poids";
            textBox8.Text = "Hauteur";
            textBox9.Text = "Adresse";
            // The form's title bar names the active language.
            this.Text = "Langue: Français";//Form1

            rb_BG1.Visible = true;
            rb_Height1.Visible = true;
            rb_Weight1.Visible = true;

            

           

            myClass1.changeButtonLanguage(false, myDownloadButton, myCalendarButton, myChartButton, myProfileButton, myIDButton, myPrintButton);
         

            myDownloadButton.isLanguage_EN = false;
             bt_Chart_mail.Text = "Export";//bt_Chart_mail
            bt_PrintChart.Text = "Imprimer";//bt_PrintChart      
            lb_Chart_Name.Text = "Prénom：";//lb_Chart_Name
            lb_Chart_Phone.Text = "Téléphone fixe：";//lb_Chart_Phone
            lb_Chart_Birthday.Text = "Anniversaire：";//lb_Chart_Birthday
            lb_Chart_Email.Text = "Email：";//lb_Chart_Email
            lb_Chart_High.Text = "Haut：";//lb_Chart_High
            lb_Chart_Low.Text = "Bas：";//lb_Chart_Low
            lb_Chart_Quakified.Text = "Normal：";//lb_Chart_Quakified
            lb_Chart_Total.Text = "Total：";//lb_Chart_Total
            lb_Chart_Days.Text = "Jours：";//lb_Chart_Days
            lb_Chart_Average.Text = "Moyenne：";//lb_Chart_Average
            lb_Chart_Max.Text = "Maximum：";//lb_Chart_Max
            lb_Chart_Min.Text = "Le minimum：";//lb_Chart_Min
            lb_Chart_Standard.Text = "SD(écart-type)：";//lb_Chart_Standard
            label_Sleep.Text = "Dormir";
            label_BreakfastBefore.Text = "Petit-déjeuner Avant";
            label_BreakfastAfter.Text = "Après";
            label_LunchBefore.Text = "Déjeuner Avant";
            label_LunchAfter.Text = "Après";
            label_DinnerBefore.Text = "Dîner avant";
            label_DinnerAfter.Text = "Après";
            label_Evenig.Text = "Soir";
           bt_UserSetSave.Text="Sauvegarder";

            label2IwnatTo.Text="Rapport sur la glycémie";
            gb_Print_Date.Text = "Impression de"; //gb_Print_Date
            rb_Print_LastWeek.Text="La semaine dernière";//rb_Print_LastWeek
            rb_Print_LastMonth.Text="Du mois dernier"; //rb_Print_LastMonth
            rb_Print_LastYear.Text="Depuis l'année derniere"; //rb_Print_LastYear
            gb_Print_Sort.Text="Trier";//gb_Print_Sort
            lb_Print_TS.Text="Segment de temps";//lb_Print_TS
            lb_Print_SB.Text="Trier par";//lb_Print_SB
            lb_Print_To.Text="à";//lb_Print_To
            lb_Print_SortBy.Text="Trier par";//lb_Print_SortBy
            bt_Print.Text="Imprimer"; //bt_Print
            button6.Text="Quitter"; //button6
            label_Before_each_meal.Text="Avant chaque repas"; //label_Before_each_meal
            label11.Text="à"; //label11
            label_After_each_meal.Text="Après chaque repas";//label_After_each_meal
            label12.Text="à";//label12
            label_Overall_Range.Text="Gamme globale";//label_Overall_Range
            label14.Text=" à";//label14
            label16.Text=" à";//label16
            label18.Text=" à";//label18
            label20.Text=" à";//label20
            label13.Text=" à";//label13
            label15.Text=" à";//label15
            label17.Text=" à";//label17
            label19.Text=" à";//label19
            label21.Text=" à";//label21
            bt_SetChart_View.Text="Afficher"; //bt_SetChart_View

            

           
            // Clearing and refilling the chart-type list drops the user's choice and selects index
            // 0 again. button5_Click reads 0 as pie, 1 as scatter and anything else as trend, so
            // the order of these three items must match that code.
            cb_ChartType.Items.Clear();
            cb_ChartType.Items.Add("Diagramme en tranches");
            cb_ChartType.Items.Add("Diagramme de dispersion");
            cb_ChartType.Items.Add("Analyse des tendances");
            cb_ChartType.SelectedIndex = 0;

           
            // The nine entries keep the same order as the English list. button5_Click passes
            // cb_TimeSegments.SelectedIndex to checksUserSetIndex, so the position, not the text,
            // picks the time window.
            cb_TimeSegments.Items.Clear();
            cb_TimeSegments.Items.Add("Tous");
            cb_TimeSegments.Items.Add("Petit-déjeuner avant");//("Before breakfast");  
            cb_TimeSegments.Items.Add("Petit-déjeuner après");//("After breakfast");  
            cb_TimeSegments.Items.Add("Déjeuner avant");//("Before lunch");            
            cb_TimeSegments.Items.Add("Déjeuner après");//("After lunch");          
            cb_TimeSegments.Items.Add("Dîner avant");//("Before dinner");
            cb_TimeSegments.Items.Add("Dîner après");//("After dinner"); 
            cb_TimeSegments.Items.Add("Soirée");//("Evening"); 
            cb_TimeSegments.Items.Add("Sommeil");//("Sleep");          
            cb_TimeSegments.SelectedIndex = 0;

            lb_DailyMessage.Text = "Remarque";
            tx_Daily_Avg.Text = "Moyenne:    ";
            tx_Daily_Max.Text = "Maximum:    ";
            tx_Daily_Min.Text = "Le minimum: ";
            bt_DailySave.Text = "Sauvegarder"; //"Save";
            bt_DailyExit.Text = "Quitter";  //Exit

           






            // The meter connection picture comes from a per-language image resource.
            pb_connectMeter.Image = Resource1.myMeterSetting_FR_1;

           
            // The tooltip text on the ID check button is replaced with the text for this language.
            toolTip1.SetToolTip(myButtonCheck1, "choix ID");


            #region "ErrorMessage"
            ///////////////////////////////////////////  
            //各顯示的Tool Tip
            choiceUserID = "Veuillez choisir un utilisateur ou en ajouter un nouveau.";//"Pls choice an user or add a new one.";   
            // These fields hold the texts that the handlers below pass to MessageBox.Show, for
            // example mailError, Time_Set, Each_Meal, UpdateOK and ChoiceIDfirst in
            // bt_UserSetSave_Click and choiceUserID in the profile and ID buttons.
            setIDFirst = "Veuillez terminer le réglage.";//"Pls setting ID First.";
            Meter_is_Connect = "Le compteur est-il connecté?";//"The meter is connect?";
            myHelp = "Télécharger les données";//"Help_for_DOWNLOAD";
            connect_Meter_Error = "Connecter l'erreur du compteur";//"Connect meter Error";
            Success = "Succès";//"Success";
            Failure = "Échec";
            Download_Status = "État du téléchargement:";
            is_change = "is change:";            
            contexString = "Voulez-vous continuer?";//"Are you sure you want to continue?";
            titleString = "System Message";
            messageOKString = "Sauvgarder OK";// "Save OK";
            messageFailString = "Enregistrer l'échec";// "Save Fail";
            messageEmail = "Erreur de courrier électronique";// "Email Error";
            checkItem = "Veuillez cocher l'article: Poids, Hauteur, Unité";// "Please check item:Weight,Height,Unit";
            checkID = "Le prénom, le prénom ne peut pas être vide";// "Last Name,First Name can't empty";
            messageDeleteOKString = "Supprimer OK";// "Delete OK";
            messageDeleteFailString = "Supprimer échouer";// "Delete Fail";
            messageUpdateOKString = "Paramètres de mise à jour avec succès";// "Update setting successfully";
            messageEditFailString = "Échec de l'édition";// "Edit Fail";
            comboxAddUser = "Ajouter un utilisateur";// "Add new user";
            sameID = "Même identité";// "Error same ID";
            tempHello = "Diabetes Management AP_V2.5.32d";
            mailError = "Erreur de messagerie !!";//"郵件錯誤";
            Each_Meal = "Chaque erreur de repas ou de gamme";//"Each Meal or Overall Range Error";
            Time_Set = "Erreur d'intervalle de temps";//"Time interval error";
            ChoiceIDfirst = "Choisissez d'abord l'identifiant";//"Choice ID first";
            UpdateOK = "Paramètres de mise à jour avec succès";

            // Unlike the plainer tooltip set on chart1 above, this string formats the X value with
            // the {yyyy/M/d H:mm} date pattern; here it is only stored in Chart1ToolTip and is not
            // applied to a series.
            Chart1ToolTip = "Date:#VALX{yyyy/M/d H:mm}, Valeur:#VALY";
            myVALUE = "Valeur";
            myDATE_TIME = "Date Heure";

            myBloodGlucose_Unit = "Unité de glycémie";//"血糖單位";
            valueHigh = "Haut";
            valueLow = "Bas";
            valueQualified = "Normal";

            mailbodyString = "Attachment please find the document sent from Diabetes Management Software.";

            //
            cb_PrintTimeSegment.Items.Clear();
            // The print time segments keep the same nine-position order as cb_TimeSegments. Update
            // repaints the combo before the selection is reset to the first entry.
            cb_PrintTimeSegment.Items.AddRange(new object[] {
            "Tous",
            "Petit-déjeuner avant",
            "Petit déjeuner après",
            "Déjeuner avant",
            "Déjeuner après",
            "Dîner avant",
            "Dîner après",
            "Soirée",
            "Sommeil"});
            cb_PrintTimeSegment.Update();
            cb_PrintTimeSegment.SelectedIndex = 0;

            //
            cb_Sort.Items.Clear();
            // The three sort options are rebuilt, and the selection returns to the first one.
            cb_Sort.Items.AddRange(new object[] {
            "Fuseau horaire",
            "Date",
            "Heure"});
            cb_Sort.Update();
            cb_Sort.SelectedIndex = 0;


            // myDbSetting holds the option arrays used by the profile combos. The French arrays
            // have the same lengths as the English ones (4, 7 and 5 items), so an index chosen
            // under one language still points to the same choice under the other.
            myDbSetting.MY_Frequent_Doing = new string[] { "0 par wk", "1-3 par wk", "3-5 par wk", "Plus de 5 par wk" };
            myDbSetting.MY_Frequent_Day = new string[] { "0", "1", "2", "3", "4", "5", "6 ou plus" };
            myDbSetting.MY_Type = new string[] { "Type I", "Type II", "Gestationnel", "Pré-diabète", "Non diabète" };

            // The current selection is read before Clear, which resets it, and is written back
            // afterwards; -1 (nothing chosen) becomes 0. Example: exercise choice 2 stays 2 and
            // now reads "3-5 par wk".
            int tempFD = cb_Frequent_Doing.SelectedIndex;
            tempFD = tempFD > -1 ? tempFD : 0;
            cb_Frequent_Doing.Items.Clear();
            cb_Frequent_Doing.Items.AddRange(myDbSetting.MY_Frequent_Doing);
            cb_Frequent_Doing.SelectedIndex = tempFD;


           

            // Unlike the other two combos, -1 is not turned into 0 here, so an empty day-count
            // choice is written back as -1 and the combo stays empty.
            int tempFDay = cb_Frequent_Day.SelectedIndex;
            cb_Frequent_Day.Items.Clear();
            cb_Frequent_Day.Items.AddRange(myDbSetting.MY_Frequent_Day);
            cb_Frequent_Day.SelectedIndex = tempFDay;

            


            // Example: diabetes type index 2 is read, the list is rebuilt, and index 2 now selects
            // "Gestationnel".
            int temp2 = cb_Type.SelectedIndex;
            temp2 = temp2 > -1 ? temp2 : 0;
            cb_Type.Items.Clear();
            cb_Type.Items.AddRange(myDbSetting.MY_Type);
            cb_Type.SelectedIndex = temp2;

           
            // The six buttons end with isLanguage_EN false whatever value came in, and the Refresh
            // calls below redraw them in that state.
            myDownloadButton.isLanguage_EN = false;
            myCalendarButton.isLanguage_EN = false;
            myChartButton.isLanguage_EN = false;
            myProfileButton.isLanguage_EN = false;
            myPrintButton.isLanguage_EN = false;
            myIDButton.isLanguage_EN = false;

            #endregion

            // Refresh invalidates and redraws each button at once, so their new flags and texts
            // show without waiting for another paint.
            myProfileButton.Refresh();
            myIDButton.Refresh();
            myDownloadButton.Refresh();
            myCalendarButton.Refresh();
            myChartButton.Refresh();
            myPrintButton.Refresh();

            // Rebuilds the profile combo, its first entry comboxAddUser in the chosen language, and
            // keeps the selected profile.
            resetCombox(myDbSetting.TABLE_PROFILE_SET, isLanguageEN, ProfileIndex);




        }
        


        //英 en
        private void setLanguageEN(bool isLanguageEN)
        {
            // Mirrors setLanguageHL with English texts, writing the same controls and the same
            // list orders and lengths, so either setter can follow the other and combo positions
            // keep their meaning.
            noDataString = "No data";

            // The calendar and print grid flags are set to true for English.
            calendar1._isLanguageEN = true;
            MY_PrintDGV.isLanguageEN = true;

            button2.Text = "Save";
            button3.Text = "Delete";
            button4.Text = "Modify";

            chart1.Text = "Chart1"; //chart1
            chart1.Series[0].ToolTip = "Date :#VALX ,Value:#VALY"; //Chart1ToolTip setChart

            rb_BG1.Text = "mg/dL";
            rb_BG2.Text = "mmol/L";

            rb_Gender1.Text = "Male";
            rb_Gender2.Text = "Female";

            rb_Height1.Text = "inch";
            rb_Height2.Text = "cm";

            rb_Smoker1.Text = "No";
            rb_Smoker2.Text = "Yes";

            rb_Weight1.Text = "pound";
            rb_Weight2.Text = "kg";

            textBox1.Text = "Birthday";
            textBox10.Text = "Gender";
            textBox11.Text = "Smoker";
            textBox12.Text = "Blood glucose tests per day";
            textBox13.Text = "How often do I exercise";
            textBox14.Text = "Diabetes type";
            textBox15.Text = "Blood glucose unit";
            textBox2.Text = "Email";
            textBox3.Text = "Mobile";
            textBox4.Text = "Home phone";
            textBox5.Text = "Last name(*)";
            textBox6.Text = "First name(*)";
            textBox7.Text = "Weight";
            textBox8.Text = "Height";
            textBox9.Text = "Address";
            this.Text = "Language: English";//Form1

            rb_BG1.Visible = true;
            rb_Height1.Visible = true;
            rb_Weight1.Visible = true;

            // Unlike setLanguageHL, this method does not assign the six buttons' isLanguage_EN
            // flags; only changeButtonLanguage receives true.
            myClass1.changeButtonLanguage(true, myDownloadButton, myCalendarButton, myChartButton, myProfileButton, myIDButton, myPrintButton);

            bt_Chart_mail.Text = "Export";//bt_Chart_mail
            bt_PrintChart.Text = "Print";//bt_PrintChart
            lb_Chart_Name.Text = "Name：";//lb_Chart_Name
            lb_Chart_Phone.Text = "Home phone：";//lb_Chart_Phone
            lb_Chart_Birthday.Text = "Birthday：";//lb_Chart_Birthday
            lb_Chart_Email.Text = "Email：";//lb_Chart_Email
            lb_Chart_High.Text = "High：";//lb_Chart_High
            lb_Chart_Low.Text = "Low：";//lb_Chart_Low
            lb_Chart_Quakified.Text = "Normal：";//lb_Chart_Quakified
            lb_Chart_Total.Text = "Total：";//lb_Chart_Total
            lb_Chart_Days.Text = "Days：";//lb_Chart_Days
            lb_Chart_Average.Text = "Average：";//lb_Chart_Average
            lb_Chart_Max.Text = "Maximum：";//lb_Chart_Max
            lb_Chart_Min.Text = "Minimum：";//lb_Chart_Min
            lb_Chart_Standard.Text = "SD(standard deviation)：";//lb_Chart_Standard
            label_Sleep.Text = "Sleep";
            label_BreakfastBefore.Text = "Breakfast Before";
            label_BreakfastAfter.Text = "After";
            label_LunchBefore.Text = "Lunch Before";
            label_LunchAfter.Text = "After";
            label_DinnerBefore.Text = "Dinner Before";
            label_DinnerAfter.Text = "After";
            label_Evenig.Text = "Evening";
            bt_UserSetSave.Text = "Save";

            label2IwnatTo.Text = "Blood glucose report";
            gb_Print_Date.Text = "Print from"; //gb_Print_Date
            rb_Print_LastWeek.Text = "Last week";//rb_Print_LastWeek
            rb_Print_LastMonth.Text = "Last month"; //rb_Print_LastMonth
            rb_Print_LastYear.Text = "Last year"; //rb_Print_LastYear
            gb_Print_Sort.Text = "Sort";//gb_Print_Sort
            lb_Print_TS.Text = "Time segment";//lb_Print_TS
            lb_Print_SB.Text = "Sort by";//lb_Print_SB
            lb_Print_To.Text = "to";//lb_Print_To
            lb_Print_SortBy.Text = "Sort by";//lb_Print_SortBy
            bt_Print.Text = "Print"; //bt_Print
            button6.Text = "Exit"; //button6
            label_Before_each_meal.Text = "Before each meal"; //label_Before_each_meal
            label11.Text = "to"; //label11
            label_After_each_meal.Text = "After each meal";//label_After_each_meal
            label12.Text = "to";//label12
            label_Overall_Range.Text = "Overall range";//label_Overall_Range
            label14.Text = " to";//label14
            label16.Text = " to";//label16
            label18.Text = " to";//label18
            label20.Text = " to";//label20
            label13.Text = " to";//label13
            label15.Text = " to";//label15
            label17.Text = " to";//label17
            label19.Text = " to";//label19
            label21.Text = " to";//label21
            bt_SetChart_View.Text = "View"; //bt_SetChart_View

            // Same three-item order as in setLanguageHL; button5_Click relies on index 0 being pie
            // and 1 being scatter.
            cb_ChartType.Items.Clear();
            cb_ChartType.Items.Add("Pie chart");
            cb_ChartType.Items.Add("Scatter chart");
            cb_ChartType.Items.Add("Trend analysis");
            cb_ChartType.SelectedIndex = 0;

            cb_TimeSegments.Items.Clear();
            cb_TimeSegments.Items.Add("All");
            cb_TimeSegments.Items.Add("Before breakfast");
            cb_TimeSegments.Items.Add("After breakfast");
            cb_TimeSegments.Items.Add("Before lunch");
            cb_TimeSegments.Items.Add("After lunch");
            cb_TimeSegments.Items.Add("Before dinner");
            cb_TimeSegments.Items.Add("After dinner");
            cb_TimeSegments.Items.Add("Evening");
            cb_TimeSegments.Items.Add("Sleep");
            cb_TimeSegments.SelectedIndex = 0;

            lb_DailyMessage.Text = "Note";
            tx_Daily_Avg.Text = "Average:    ";
            tx_Daily_Max.Text = "Maximum:    ";
            tx_Daily_Min.Text = "Minimum:    ";
            bt_DailySave.Text = "Save";
            bt_DailyExit.Text = "Exit";

            // The English meter connection picture replaces the French one.
            pb_connectMeter.Image = Resource1.myMeterSetting_EN_1;

            toolTip1.SetToolTip(myButtonCheck1, "choice ID");

            #region "ErrorMessage"
            // English versions of the message strings that the handlers show through
            // MessageBox.Show.
            choiceUserID = "Pls choice an user or add a new one.";
            setIDFirst = "Pls setting ID First.";
            Meter_is_Connect = "The meter is connect?";
            myHelp = "Help_for_DOWNLOAD";
            connect_Meter_Error = "Connect meter Error";
            Success = "Success";
            Failure = "Failure";
            Download_Status = "Download status:";
            is_change = "is change:";
            contexString = "Are you sure you want to continue?";
            titleString = "System Message";
            messageOKString = "Save OK";
            messageFailString = "Save Fail";
            messageEmail = "Email Error";
            checkItem = "Please check item:Weight,Height,Unit";
            checkID = "Last Name,First Name can't empty";
            messageDeleteOKString = "Delete OK";
            messageDeleteFailString = "Delete Fail";
            messageUpdateOKString = "Update setting successfully";
            messageEditFailString = "Edit Fail";
            comboxAddUser = "Add new user";
            sameID = "Error same ID";
            tempHello = "Diabetes Management AP_V2.5.32d";
            mailError = "Mail Error !!";
            Each_Meal = "Each Meal or Overall Range Error";
            Time_Set = "Time interval error";
            ChoiceIDfirst = "Choice ID first";
            UpdateOK = "Update setting successfully";

            // The same date-formatted tooltip pattern as the French one, with an English label.
            Chart1ToolTip = "Date:#VALX{yyyy/M/d H:mm}, Value:#VALY";
            myVALUE = "Value";
            myDATE_TIME = "Date Time";

            myBloodGlucose_Unit = "Blood glucose unit";
            valueHigh = "High";
            valueLow = "Low";
            valueQualified = "Normal";

            mailbodyString = "Attachment please find the document sent from Diabetes Management Software.";

            cb_PrintTimeSegment.Items.Clear();
            cb_PrintTimeSegment.Items.AddRange(new object[] {
            "All",
            "Before breakfast",
            "After breakfast",
            "Before lunch",
            "After lunch",
            "Before dinner",
            "After dinner",
            "Evening",
            "Sleep"});
            cb_PrintTimeSegment.Update();
            cb_PrintTimeSegment.SelectedIndex = 0;

            cb_Sort.Items.Clear();
            cb_Sort.Items.AddRange(new object[] {
            "Time zone",
            "Date",
            "Time"});
            cb_Sort.Update();
            cb_Sort.SelectedIndex = 0;

            // The English option arrays replace the French ones in myDbSetting. The lengths stay
            // 4, 7 and 5, so the indexes restored below remain in range.
            myDbSetting.MY_Frequent_Doing = new String[] { "0 WK", "1-3 WK", "3-5 WK", "Over 5 Per WK" };
            myDbSetting.MY_Frequent_Day = new String[] { "0", "1", "2", "3", "4", "5", "6 or more" };
            myDbSetting.MY_Type = new String[] { "Type I", "Type II", "Gestational", "pre-diabetes", "no diabetes" };

            // The selection is saved before Clear and restored after it; -1 becomes 0, so the
            // first option ends up chosen.
            int tempFD = cb_Frequent_Doing.SelectedIndex;
            tempFD = tempFD > -1 ? tempFD : 0;
            cb_Frequent_Doing.Items.Clear();
            cb_Frequent_Doing.Items.AddRange(myDbSetting.MY_Frequent_Doing);
            cb_Frequent_Doing.SelectedIndex = tempFD;

            // -1 is kept for the day count, so the combo stays empty when nothing was chosen.
            int tempFDay = cb_Frequent_Day.SelectedIndex;
            cb_Frequent_Day.Items.Clear();
            cb_Frequent_Day.Items.AddRange(myDbSetting.MY_Frequent_Day);
            cb_Frequent_Day.SelectedIndex = tempFDay;

            int temp2 = cb_Type.SelectedIndex;
            temp2 = temp2 > -1 ? temp2 : 0;
            cb_Type.Items.Clear();
            cb_Type.Items.AddRange(myDbSetting.MY_Type);
            cb_Type.SelectedIndex = temp2;

            #endregion

            // Each button is redrawn right away, so the English captions show without waiting for
            // another paint.
            myProfileButton.Refresh();
            myIDButton.Refresh();
            myDownloadButton.Refresh();
            myCalendarButton.Refresh();
            myChartButton.Refresh();
            myPrintButton.Refresh();

            // Rebuilds the profile combo, its first entry comboxAddUser in the chosen language, and
            // keeps the selected profile.
            resetCombox(myDbSetting.TABLE_PROFILE_SET, isLanguageEN, ProfileIndex);
        }

        //切到en
        private void radioButton1_Click(object sender, EventArgs e)
        {
            // Runs only on a real change of language: clicking the option that is already active
            // does nothing. applyLanguage receives the new flag.
            if(!isLanguageEN)
            {
                isLanguageEN = true;
                applyLanguage(isLanguageEN);
            }          
        }

        //切到 NL
        private void radioButton2_Click(object sender, EventArgs e)
        {
            // Mirrors radioButton1_Click: it acts only when English is active, clears the flag and
            // hands it to applyLanguage.
            if (isLanguageEN)
            {
                   
                isLanguageEN = false;
                applyLanguage(isLanguageEN);


            }
                      
        }

        //改EN
        private void mBC_changEN_Click(object sender, EventArgs e)
        {
            // Acts only when English is not already active. The code "EN" is first stored for the
            // current ProfileIndex in the language table, then copied to myLanguageSetting, and
            // only then are the form texts and the calendar switched.
            if(!isLanguageEN)
            {
                //
                myDB_temp.uploadLanguage(myDbSetting.TABLE_LANGUAGE_SET, ProfileIndex, "EN");
                myLanguageSetting.MyLanguage = "EN";
                isLanguageEN = true;
                // setLanguageEN is called directly here, not applyLanguage as in the radio
                // handlers, and changeLanguageToCalendar runs after it.
                setLanguageEN(isLanguageEN);
                changeLanguageToCalendar();
            }
           
        }
        //改Nl 
        private void mBC_changePL_Click(object sender, EventArgs e)
        {
            // Stores the code "NL" for the current profile, then switches the form with
            // setLanguageHL, whose texts are French, and updates the calendar.
            if (isLanguageEN)
            {
                //
                myDB_temp.uploadLanguage(myDbSetting.TABLE_LANGUAGE_SET, ProfileIndex, "NL");
                myLanguageSetting.MyLanguage = "NL";
                isLanguageEN = false;
                setLanguageHL(isLanguageEN);
                changeLanguageToCalendar();
            }
        }





        #endregion





        #region deleteData       
        //刪除資料
        private bool deleteData(string TABLE_NAME, string colName, object colvalue)
        {
            // Returns true only when DeleteSeleteItem reports more than zero affected rows. A
            // result of 0, such as when no row has colName equal to colvalue, gives false.
            if (myDB_temp.DeleteSeleteItem(TABLE_NAME, colName, colvalue) > 0)           
               return true;
            else            
                return false;
           
        }

        #endregion



       #region 個人範圍設定存檔

        private void bt_UserSetSave_Click(object sender, EventArgs e)
        {
            // The checks run in a fixed order and stop at the first failure, each with its own
            // message: a chosen profile (ProfileIndex not -1), then the email text, then the time
            // segments, then the glucose ranges. getMySetting_byMY_PROFILE_INDEX runs only after
            // all of them pass; a true result shows UpdateOK, and a false one shows nothing.
            bool isOK = false;

            if (ProfileIndex !=-1)
            {
                // checkInputString decides on tx_Email.Text; a false result shows mailError and
                // nothing further runs.
                isOK = myClassFun.myClass1.checkInputString(tx_Email.Text, 0);
                if (!isOK)
                {
                    MessageBox.Show(mailError);
                }
                else
                {
                    isOK = checkTimeIndex();
                    if (isOK)
                    {
                        isOK = checkEachMeal();
                        if (isOK)
                        {
                           
                            isOK = getMySetting_byMY_PROFILE_INDEX(myDbSetting.TABLE_USER_SET, ProfileIndex);
                            if (isOK)
                            {
                                MessageBox.Show(UpdateOK);
                                // After a successful update, showButtonInfo receives the calendar
                                // button's Tag, along with the same panels and controls the other
                                // button handlers pass.
                                myClassFun.myClass1.showButtonInfo(myCalendarButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1); 
                            }
                                
                        }
                        else
                            MessageBox.Show(Each_Meal);
                    }
                    else
                    {
                        MessageBox.Show(Time_Set);
                    }


                }



            }
            else            
                MessageBox.Show(ChoiceIDfirst);
            
        }

        //檢查每餐範圍輸入是否正確
        private bool checkEachMeal()
        {
           bool isOK = true;


           // Any empty range field fails the check before any number is parsed; text that is not a
           // number, such as ".", fails it too.
           try
           {
           if (tx_BeforEachMeal.Text.Length == 0 ||
                tx_BeforEachMealTo.Text.Length == 0 ||
                tx_AfterEachMeal.Text.Length == 0 ||
                tx_AfterEachMealTo.Text.Length == 0 ||
                 tx_OverallRange.Text.Length == 0 ||
                  tx_OverallRangeTo.Text.Length == 0)
            {
                isOK = false;
            }
           else if (Convert.ToDouble(tx_BeforEachMeal.Text) >= Convert.ToDouble(tx_BeforEachMealTo.Text) ||
                Convert.ToDouble(tx_AfterEachMeal.Text) >= Convert.ToDouble(tx_AfterEachMealTo.Text) ||
                 Convert.ToDouble(tx_OverallRange.Text) >= Convert.ToDouble(tx_OverallRangeTo.Text))
            {
                isOK = false;
            }
           }
           catch (FormatException) { isOK = false; }



            return isOK;

        }
        

        //設定個人的各時間範圍
        private bool checkTimeIndex()
        {
            // Compares every pair among the seven start combos, in order from breakfast-before to
            // evening, and likewise the seven end combos; both sets must be strictly increasing by
            // list position. Example: start indexes 2,3,4,5,6,7,8 pass, but setting lunch-before
            // to 3, equal to breakfast-after, fails. Sleep is not among them.
            bool isOK = true;

            int[] tempFrom = new int[]{
                cb_BreakfastBefore.SelectedIndex,
                cb_BreakfastAfter.SelectedIndex,
                cb_LunchBefore.SelectedIndex,
                cb_LunchAfter.SelectedIndex,
                cb_DinnerBefore.SelectedIndex,
                cb_DinnerAfter.SelectedIndex,
                cb_Evening.SelectedIndex};

            int[] tempTo = new int[]{               
                 cb_BreakfastBeforeTo.SelectedIndex,
                 cb_BreakfastAfterTo.SelectedIndex,
                 cb_LunchBeforeTo.SelectedIndex,
                 cb_LunchAfterTo.SelectedIndex,
                 cb_DinnerBeforeTo.SelectedIndex,
                 cb_DinnerAfterTo.SelectedIndex,
                 cb_EveningTo.SelectedIndex
                 };



            // The outer loop stops one short because j starts at i+1. An unselected combo gives
            // -1, which fails in every position except the first, since no earlier index can be
            // below -1.
            for (int i = 0; i < tempFrom.Length - 1; i++)
                for (int j = i + 1; j < tempFrom.Length; j++)
                {
                    if (tempFrom[i] >= tempFrom[j] || tempTo[i] >= tempTo[j])
                    {
                        isOK = false;
                        // Returns at the first out-of-order pair, so the remaining pairs are not
                        // checked.
                        return isOK;
                    }
                }




            return isOK;


        }


        #endregion

        #region 3個內部操作按鍵
        //我的設定
        private void myProfileButton_Click(object sender, EventArgs e)
        {
           
            // Here a chosen profile means ProfileIndex above 0. Otherwise choiceUserID is shown,
            // the profile combo is made visible and myButtonCheck1 gets the Tag "DISABLE". With a
            // profile chosen, showButtonInfo receives this button's Tag and the same panel set as
            // the other handlers.
            if(!(ProfileIndex>0))
            {
                MessageBox.Show(choiceUserID);
                comboBox1.Visible = true;
                myButtonCheck1.Tag = "DISABLE";
            }
            else
            myClass1.showButtonInfo(myProfileButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print,comboBox1,myButtonCheck1);
        }

        //ID設定
        private void myIDButton_Click(object sender, EventArgs e)
        {
            // Uses the same ProfileIndex > 0 check, but on failure it neither shows the combo nor
            // changes myButtonCheck1.
            if (!(ProfileIndex > 0))
            {
                MessageBox.Show(choiceUserID);
            }
            else
            myClass1.showButtonInfo(myIDButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print,comboBox1,myButtonCheck1);
        }
        //查看有無改變過範圍設定
        private void checkMeterValuerange(string userSetTable, string senserValueTable, string MY_PROFILE_INDEX)
        {
            // The shared sqliteIndfo dictionary is cleared first, so no key from an earlier query
            // is sent with this one.
            bool isTrue = false;
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
            // The table name is joined into the SQL text, while the profile index is passed as
            // @MY_PROFILE_INDEX.
            string tempSQL = "select * from " + userSetTable + " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;";
            DataTable myUserSet = myDB_temp.selectData(tempSQL, sqliteIndfo);
            // The range and time fields are read from the first matching row only; when no row
            // matches, none are read and isTrue stays false.
            if (myUserSet.Rows.Count > 0)
            {
                string BeforEachMeal = myUserSet.Rows[0]["BeforEachMeal"].ToString();
                string BeforEachMealTo = myUserSet.Rows[0]["BeforEachMealTo"].ToString();
                string AfterEachMeal = myUserSet.Rows[0]["AfterEachMeal"].ToString();
                string AfterEachMealTo = myUserSet.Rows[0]["AfterEachMealTo"].ToString();
                string BreakfastBefore = myUserSet.Rows[0]["BreakfastBefore"].ToString();
                string BreakfastBeforeTo = myUserSet.Rows[0]["BreakfastBeforeTo"].ToString();
                string BreakfastAfter = myUserSet.Rows[0]["BreakfastAfter"].ToString();
                string BreakfastAfterTo = myUserSet.Rows[0]["BreakfastAfterTo"].ToString();
                string LunchBefore = myUserSet.Rows[0]["LunchBefore"].ToString();
                string LunchBeforeTo = myUserSet.Rows[0]["LunchBeforeTo"].ToString();
                string LunchAfter = myUserSet.Rows[0]["LunchAfter"].ToString();
                string LunchAfterTo = myUserSet.Rows[0]["LunchAfterTo"].ToString();
                string DinnerBefore = myUserSet.Rows[0]["DinnerBefore"].ToString();
                string DinnerBeforeTo = myUserSet.Rows[0]["DinnerBeforeTo"].ToString();
                string DinnerAfter = myUserSet.Rows[0]["DinnerAfter"].ToString();
                string DinnerAfterTo = myUserSet.Rows[0]["DinnerAfterTo"].ToString();
                isTrue = true;
            }
        }


        #endregion    

        #region chart
        //開始
        private void button5_Click(object sender, EventArgs e)
        {
            // Builds the chart for the current profile from the date pickers, the time-segment
            // combo and the chart-type combo. User details and the segment's time window come from
            // the user-setting table, readings from the sensor table and personal details from the
            // profile table, and the chart and info panels are filled last.
            Dictionary<string, string> myChartInfo = new Dictionary<string, string>();

            bool isOk = false;
            bool isOK_User =false;
            string sql = "";


            string tempPidx = "";
            string tempBirthday = "";
            string tempEmail = "";
            string tempName = "";
            string tempPhone = "";
            string timeStart = "";
            string timeEnd = "";


            // The position in cb_TimeSegments, with 0 for the first entry, selects the time window
            // through checksUserSetIndex.
            int selectIndex = cb_TimeSegments.SelectedIndex;


            //get data form sqlite;Get the corresponding data from the sqlite with current profile index
            try
            {
                // getUserSetInfo fills name, patient id, phone and email through ref; its result
                // later decides whether these go into myChartInfo.
                isOK_User = getUserSetInfo(myDbSetting.TABLE_USER_SET, ProfileIndex.ToString(), ref tempName, ref tempPidx, ref tempPhone, ref tempEmail);
                // When checksUserSetIndex fails, the query below falls back to having no time
                // filter.
                isOk = checksUserSetIndex(myDbSetting.TABLE_USER_SET, ProfileIndex.ToString(), selectIndex, ref timeStart, ref timeEnd);
                // Dates are passed as yyyy/MM/dd text. Zero-padded fields make text order match
                // date order, which BETWEEN relies on when DATE is stored in the same form.
                string tmpDate = dt_Day_Form.Value.ToString("yyyy/MM/dd");
                string tmpTo = dt_Day_To.Value.ToString("yyyy/MM/dd");


                // The shared parameter dictionary is cleared before this query's keys are set;
                // every @name in the SQL needs a key here.
                sqliteIndfo.Clear();
                sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex.ToString();
                sqliteIndfo["Day_Form"] = tmpDate;
                sqliteIndfo["Day_Form_To"] = tmpTo;

                if (isOk)
                {
                    // These two keys are set only when the segment lookup succeeded, which matches
                    // the only SQL text that names them.
                    sqliteIndfo["TimeSegments_Start"] = timeStart;
                    sqliteIndfo["TimeSegments_End"] = timeEnd;
                    // BETWEEN includes both bounds, so readings on the first or last day, or
                    // exactly at the segment's start or end time, are included. ORDER BY DATE_TIME
                    // puts the line-chart points in time order.
                    sql = "select TIME,VALUE,DATE_TIME,BloodGlucose_Unit from " + myDbSetting.TABLE_SENSER_DATA_SET +
                        " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX AND (DATE BETWEEN @Day_Form AND @Day_Form_To) AND (TIME BETWEEN @TimeSegments_Start AND @TimeSegments_End) ORDER BY DATE_TIME;";

                }
                else
                {

                    sql = "select TIME,VALUE,DATE_TIME,BloodGlucose_Unit from " + myDbSetting.TABLE_SENSER_DATA_SET +
                    " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX AND (DATE BETWEEN @Day_Form AND @Day_Form_To) ORDER BY DATE_TIME;";
                }
              DataTable myChartSetTable = myDB_temp.selectData(sql, sqliteIndfo);
                


               
                // These lists start empty and are passed to the chart routines below.
                List<DateTime> tmeTem = new List<DateTime>();
                List<string> strNotion = new List<string>();
                List<double> dbList = new List<double>();
                #region 清除舊資料
                //Clear         
                chart1.Series[0].Points.Clear();
                // Clear chart areas
                ChartArea chartArea = new ChartArea();
                
                // Replacing the chart area with a new one drops any axis settings or zoom left
                // from the previous chart before the new one is drawn.
                chart1.ChartAreas.Clear();
                
                chart1.ChartAreas.Add(chartArea);
                #endregion



                //Get the corresponding data from the sqlite with current profile index(data) and set 1~8item time info
                #region  用日期取值制表
                if (myChartSetTable.Rows.Count > 0)
                {

                    // The dictionary is emptied again for the profile query; this time the profile
                    // index is stored as the value itself, not as its text.
                    sqliteIndfo.Clear();
                    sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex;
                    DataTable tempProfile = myDB_temp.selectData("select * from " + myDbSetting.TABLE_PROFILE_SET + " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
                    // When a profile row exists, its name (first plus last), birthday, email and
                    // home phone overwrite what getUserSetInfo returned. With no row, the earlier
                    // values stay and tempBirthday stays empty.
                    if (tempProfile.Rows.Count > 0)
                    {
                        tempBirthday = tempProfile.Rows[0]["Birthday"].ToString();
                        tempName = tempProfile.Rows[0]["FirstName"].ToString() + " " + tempProfile.Rows[0]["LastName"].ToString();
                        tempEmail = tempProfile.Rows[0]["Email"].ToString();
                        tempPhone = tempProfile.Rows[0]["HomePhone"].ToString();
                    }
                    //Set Y,X
                    changeChartSeries(ProfileIndex.ToString(), myDbSetting.TABLE_USER_SET, cb_ChartType.SelectedIndex, setLL, setHL);
                    // The points are cleared again after changeChartSeries, so the chosen chart
                    // routine starts from an empty series.
                    chart1.Series[0].Points.Clear();

                    #region 依圖形種類表
                    // Only the pie path assigns myChartInfo from a statistics routine; for scatter
                    // and trend it stays empty apart from the user keys added below.
                    if (cb_ChartType.SelectedIndex == 0)//pie圖
                    {
                        //圖形資料
                        myChartInfo = changePieValueTest(myChartSetTable, ref strNotion, ref dbList, setHL, setLL, BloodGlucose_Unit, myDbSetting.TABLE_USER_SET, myDbSetting.TABLE_SENSER_DATA_SET, ProfileIndex.ToString());
                        //圖形呈現
                        setPieChart(chart1, strNotion, dbList, BloodGlucose_Unit);


                    }//散點圖
                    else if (cb_ChartType.SelectedIndex == 1)
                    {
                        //呈現方式
                        chart1.Series[0].ChartType = SeriesChartType.FastPoint;
                        //圖形呈現
                        setLineChart(myChartSetTable, chart1, tmeTem, dbList, BloodGlucose_Unit);

                    }
                    else//趨勢分析圖
                    {
                        //呈現方式
                        chart1.Series[0].ChartType = SeriesChartType.Line;
                        //圖形呈現
                        setLineChart(myChartSetTable, chart1, tmeTem, dbList, BloodGlucose_Unit);

                    }
                    #endregion
                  
                  

                    //取得天數計算完後接著填天數欄位
                    if (myChartInfo.ContainsKey("Days"))
                    {
                        // Counts whole days between the two picker values, including time of day,
                        // and drops the remainder. Example: from 10:00 on one day to 09:00 seven
                        // days later is 6 days 23 hours, shown as 6. It is written only when a
                        // Days key is already present.
                        myChartInfo["Days"] = new TimeSpan(dt_Day_To.Value.Ticks - dt_Day_Form.Value.Ticks).Days.ToString();
                    }
                  
                    // setChartInfo reads Name, Birthday, Phone and Email with the indexer, so if
                    // any of these keys is missing from myChartInfo it throws
                    // KeyNotFoundException, which is caught below.
                    if (isOK_User)
                    {//chartInfo;
                        myChartInfo["Name"] = tempName;
                        myChartInfo["PatintID"] = tempPidx;
                        myChartInfo["Birthday"] = tempBirthday;
                        myChartInfo["Phone"] = tempPhone;
                        myChartInfo["Email"] = tempEmail;
                    }

                    setChartInfo(myChartInfo, cb_ChartType.SelectedIndex);

                }
                else
                {
                    // An empty result for the chosen profile and dates only shows noDataString;
                    // the chart stays cleared.
                    MessageBox.Show( noDataString);
                }
                #endregion

            }
            catch (System.Exception ex)
            {
                // Any exception raised in the try ends up here. Its text is kept in a local and no
                // message is shown, so the chart keeps whatever was done before the exception.
                string errorMessage = ex.ToString();

            }


           







        }
        //顯示值
        private void setChartInfo(Dictionary<string, string> tempDic, int selectIndex)
        {
           
            // Panel 1 is filled with name, birthday, phone and email for any chart type. Panel 2,
            // with counts and statistics, is shown only for type 0 (pie) and hidden for the
            // others. Every key is read with the indexer, so a missing key throws.
            lb_Chart_Name_text.Text = tempDic["Name"];
            lb_Chart_Birthday_text.Text = tempDic["Birthday"];
            lb_Chart_Phone_text.Text = tempDic["Phone"];
            lb_Chart_Email_text.Text = tempDic["Email"];

            pl_Chart_showInfo_1.Visible = true;
           
            if (selectIndex == 0)
            {
                pl_Chart_showInfo_2.Visible = true;
                // These keys must match what the pie statistics code writes, spelling included, as
                // in HightLots.
                lb_Chart_High_text.Text = tempDic["HightLots"];
                lb_Chart_Low_text.Text = tempDic["LowLots"];
                lb_Chart_Quakified_text.Text = tempDic["QualifiedLots"];
                lb_Chart_Total_text.Text = tempDic["TotalLots"];

                lb_Chart_Average_text.Text = tempDic["Average"];
                lb_Chart_Max_text.Text = tempDic["Maximum"];
                lb_Chart_Min_text.Text = tempDic["Minimum"];
                lb_Chart_Standard_text.Text = tempDic["SD"];
                lb_Chart_Days_text.Text = tempDic["Days"];

            }
            else
            {
                // For scatter and trend charts the statistics panel is hidden; its labels keep
                // whatever text they had before.
                pl_Chart_showInfo_2.Visible = false;
            }




        }





       
        #endregion

       
    }
}
