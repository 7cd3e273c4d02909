/*
 * Holds GPS settings read from a comma-separated text entry and relays GPS UI requests as PureMVC
 * notifications. Call InitData before relying on the getters; until then safe distance defaults to
 * 100 and the other values to false or zero.
 */
using System;
using PureMVC.Patterns;
using UnityEngine;
namespace PelleVex
{
    public class GPS_proxy : Proxy
    {
        public new const string NAME = "GPS_proxy";
        private float _fshorizontalAccuracy;
        private bool _bGPS_check;
        private float _fsafe_distance;
        private bool _bLoad;
        public GPS_proxy()
            : base("GPS_proxy")
        {
            _fsafe_distance = 100;
        }

        public void InitData()
        {
            // _bLoad stays false if the parsing below throws, so GetLoad shows whether the
            // settings were read in full.
            _bLoad = false;
            string strconfig = GATextManager.Instance.GetByID("260041");
            // Expects at least three fields: accuracy, safe distance, and a flag where only "1"
            // turns the check on; fewer fields throw.
            string[] strdata = strconfig.Split(',');
            _fshorizontalAccuracy = Convert.ToSingle(strdata[0]);
            _fsafe_distance = Convert.ToSingle(strdata[1]);

            _bGPS_check = (strdata[2] == "1") ? true : false;
            _bLoad = true;
        }

        public float Accuracy
        {
            get { return _fshorizontalAccuracy; }
        }

        public bool GetLoad
        {
            get { return _bLoad; }
        }

        public bool Check
        {
            get { return _bGPS_check; }
        }

        public float safe_distance
        {
            get { return _fsafe_distance; }
        }

        public void ShowWarning()
        {
            SendNotification("GPSMediatorshow");
        }

        public void SetParent(GameObject Obj, string sInfo)
        {
            SendNotification("GPSMediatorset_parnet", Obj, sInfo);
        }

        public void Check_Gps_config()
        {
            SendNotification("GPSMediatorcheck_config");
        }
    }

}
