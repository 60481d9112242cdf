/*
 * Reads latitude and longitude in degrees from the GPS provider's last known location, and can
 * start a GPS request whose listener removes itself on the first fix. The location handed to that
 * listener is not used. GetGpsPosition reads whatever last known location the system holds, so a
 * fix obtained through the request is only seen there afterwards.
 */
using Android.App;
using Android.Locations;
using Android.OS;

using System;

namespace ObveDex.Mobile.Communications
{
    public class LocationService
    {
        #region 메소드
        public void SttGpsPosition()
        {
            var geoLocator = new GeoLocator();
            geoLocator.RequestLocationUpdates();
        }
        public bool GetGpsPosition(out double latitude, out double longitude)
        {
            latitude = Double.NaN;
            longitude = Double.NaN;
            var locationManager = Application.Context.GetSystemService("location") as LocationManager;
            // A disabled GPS provider, or no stored fix, gives false with both outputs left as
            // NaN.
            if(locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                var location = locationManager.GetLastKnownLocation(LocationManager.GpsProvider);
                if(location != null)
                {
                    latitude = location.Latitude;
                    longitude = location.Longitude;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 클래스 : GeoLocator
        public class GeoLocator
        {
            public void RequestLocationUpdates() {
                var myLocMgr = Application.Context.GetSystemService("location") as LocationManager;
                // Zero minimum time and distance ask for updates as often as the provider delivers
                // them. The listener keeps the manager so it can unregister itself.
                myLocMgr.RequestLocationUpdates(LocationManager.GpsProvider, 0L, 0f, new MyLocationListener(myLocMgr));
            }
            private class MyLocationListener : Java.Lang.Object, ILocationListener {
                private readonly LocationManager mLocationManager;

                public MyLocationListener(LocationManager locationMng)
                {
                    mLocationManager = locationMng;
                }

                public void OnLocationChanged(Location location)
                {
                    // Removing the updates on the first callback makes the request one-shot.
                    mLocationManager.RemoveUpdates(this);
                }

                public void OnProviderDisabled(string provider) { }

                public void OnProviderEnabled(string provider) { }

                public void OnStatusChanged(string provider, Availability status, Bundle extras) { }
            }
        }
        #endregion
    }
}
