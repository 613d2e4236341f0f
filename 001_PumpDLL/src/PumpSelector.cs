/*
 * Finds catalogue pumps that can serve a duty point, ranks them and shows them in a list. It also
 * reports the flow and head range covered by a set of pump curves. SelectPumps loads every pump of
 * the chosen types and speeds, filters them by the duty point (and SEW pumps also by impeller
 * type), builds their specs and sorts by value. FillListBox reuses a ListView's items to show that
 * result, while GetOverlappingCurvesMinMax scans the same catalogue on its own.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace PumpDLL
{
    /// <summary>
    /// Result of GetOverlappingCurvesMinMax. When no curve point is counted it keeps the starting
    /// values: qMin and hMin at 1000000, and both maxima at 0.
    /// </summary>
    public class sOverlappingMinMax
    {
        public float qMin;
        public float qMax;
        public float hMin;
        public float hMax;
    }
    public class PumpSelector
    {
        public static sSelectedPump[] SelectPumps( sPumpSelector selector, float Density)
        {
            int i;
            int j;
            string[] types = null;
            ArrayList selectedPumpIndices = null;
            sPump[] pumps = null;
            sTechnicalSEW technicalSEW = null;
            string[] items;
            sSelectedPump[] selectedPumps = null;
            sSelectedPump tempPump = null;

            types = selector.types;
            int[] speeds = selector.speeds;

            selectedPumpIndices = new ArrayList();

            pumps = Pumps.GetAllDetails(types, speeds);

            //matching and selection
            for (i=0; i<pumps.Length; i++)
            {
                //check Q and H
                if (pumps[i].IsInside(selector))
                {
                    //get technical details
                    if (pumps[i].type == "SEW")
                    {
                        // For SEW pumps, the impeller type is checked against the technical record
                        // found by model, speed and power at the duty point. A pump whose list
                        // lacks the requested type is skipped, but if any step here throws, the
                        // exception is swallowed and the pump is still kept.
                        try
                        {
                            
                            float power = pumps[i].GetPower(selector.Q, selector.H, selector.viscosity, Density);
                            bool bImpFound = false;
                            technicalSEW = TechnicalSEW.GetDetailsBySEWModel(pumps[i].GetModel(), pumps[i].speed, power);
                            // ImpellerType holds a comma-separated list. Each entry is trimmed of
                            // spaces so that an entry written after ", " still compares equal to
                            // the selector's type.
                            items = technicalSEW.ImpellerType.Split(',');
                            for (int j1 = 0; j1 < items.Length; j1++)
                            {
                                char[] t = new char[1];
                                t[0] = ' ';

                                char[] t1 = new char[1];
                                t1[0] = ' ';

                                items[j1] = items[j1].TrimStart(t1).TrimEnd(t);

                                if (items[j1] == selector.ImpellerType || selector.ImpellerType == "All")
                                {
                                    bImpFound = true;
                                    break;
                                }
                            }
                            if (!bImpFound)
                                continue;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    selectedPumpIndices.Add(i);
                }
            }
            //sort
            selectedPumps = new sSelectedPump[selectedPumpIndices.Count];
            for (i=0; i< selectedPumpIndices.Count; i++)
            {
                selectedPumps[i] = new sSelectedPump();
                selectedPumps[i].pump = pumps[(int)selectedPumpIndices[i]];
                // GetPumpSpec runs only for pumps that passed the filter. Its value and bRed are
                // copied onto the row for sorting and colouring.
                selectedPumps[i].spec = selectedPumps[i].pump.GetPumpSpec(selector);
                selectedPumps[i].value = selectedPumps[i].spec.value;
                selectedPumps[i].bRed = selectedPumps[i].spec.bRed;
                
            }

            float Value1, Value2;

            // Exchange sort into descending order of value: for each slot i, any later row with a
            // larger value is swapped in. Example with values 2, 5, 3: at i=0, 5 is swapped in,
            // giving 5, 2, 3; at i=1, 3 is swapped in, giving 5, 3, 2. Equal values are never
            // swapped.
            for (i=0; i< selectedPumps.Length; i++)
            {
                for (j = i + 1; j < selectedPumps.Length; j++)
                {
                    Value1 = selectedPumps[i].value;
                    Value2 = selectedPumps[j].value;
                
                    if (Value2 > Value1)
                    {
                        tempPump = selectedPumps[i];
                        selectedPumps[i] = selectedPumps[j];
                        selectedPumps[j] = tempPump;
                    }                

                }
            }

            return(selectedPumps);
        }

        public static void FillListBox( ListView listView, sPumpSelector selector, float Density)
        {
            sSelectedPump[] pumps = null;
            pumps = SelectPumps(selector, Density);
            long i;
            // Brings the item count level with the result, either by removing items from the end
            // or by appending empty ones. Existing items are reused rather than the list being
            // cleared.
            if (listView.Items.Count > pumps.Length)
            {
                long diff = listView.Items.Count - pumps.Length;
                for( i = 0; i < diff; i ++)
                    listView.Items.RemoveAt( listView.Items.Count-1 );
            }
            else if (listView.Items.Count < pumps.Length)
            {
                long diff = pumps.Length - listView.Items.Count;
                for( i = 0; i < diff; i ++)
                    listView.Items.Add( "" );
            }
            for (i=0; i<pumps.Length; i++)
            {
                if(listView.Items[(int)i].Text != pumps[i].pump.GetPumpName())
                    listView.Items[(int)i].Text = pumps[i].pump.GetPumpName();

                // Rows flagged bRed are drawn in dark red (140, 0, 0); all other rows are drawn in
                // black.
                if (pumps[i].bRed)
                {
                    Color c = Color.FromArgb(140, 0, 0);
                    listView.Items[(int)i].ForeColor = c;
                }
                else
                {
                    Color c = Color.FromArgb(0, 0, 0);
                    listView.Items[(int)i].ForeColor = c;
                }

            }
        }
        public static sOverlappingMinMax GetOverlappingCurvesMinMax( string[] types, int[] speeds, float viscosity)
        {
            int s, i, j;
            sPump[] pumps = null;
            sOverlappingMinMax minMax = null;
            minMax = new sOverlappingMinMax();

            pumps = Pumps.GetAllDetails(types, speeds);

            float qMin, qMax, hMin, hMax;
            qMin = 1000000;
            qMax = 0;
            hMin = 1000000;
            hMax = 0;
            for (s = 0; s < pumps.Length; s++)
            {
                // Reads five curves of five points each for every pump. Each pump's pumpCurves
                // therefore needs at least five entries, each with at least five Q and H values.
                for (i = 0; i < 5; i++)
                {
                    for (j = 0; j < 5; j++)
                    {
                        // Points with zero head are skipped and count toward neither the flow
                        // limits nor the head limits.
                        if (pumps[s].pumpCurves[i].H[j] == 0)
                            continue;

                        if (pumps[s].pumpCurves[i].Q[j] > qMax)
                            qMax = pumps[s].pumpCurves[i].Q[j];
                        if (pumps[s].pumpCurves[i].H[j] > hMax)
                            hMax = pumps[s].pumpCurves[i].H[j];
                        if (pumps[s].pumpCurves[i].Q[j] < qMin)
                            qMin = pumps[s].pumpCurves[i].Q[j];
                        if (pumps[s].pumpCurves[i].H[j] < hMin)
                            hMin = pumps[s].pumpCurves[i].H[j];

                        // Only the last point of the last curve is also converted with
                        // ConvertToViscos. Its viscous head can lower hMin below every raw head,
                        // while the other three limits stay on raw values.
                        if (i == 4 && j == 4)
                        {
                            PointF pg = new PointF();
                            pg.X = (float)pumps[s].pumpCurves[i].Q[j];
                            pg.Y = (float)pumps[s].pumpCurves[i].H[j];
                            pg = pumps[s].pumpCurves[i].ConvertToViscos(pg, viscosity);
                            if (pg.Y < hMin)
                                hMin = (float)pg.Y;
                        }
                    }
                }
            }
            minMax.qMin = qMin;
            minMax.qMax = qMax;
            minMax.hMin = hMin;
            minMax.hMax = hMax;

            return (minMax);
        }
    };
}
