{"HOST_QA":"http://127.0.0.1:8080/res","version_0":"1.0.0","version_HOST_QA":"1","loginServer_0":"127.0.0.1:8080","apkload_0":""}
