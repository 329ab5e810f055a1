internal struct z_stream_s { }
